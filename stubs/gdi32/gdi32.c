/*
 * Stand-in for Windows' gdi32.dll, for BelnoVia under Mono, where there is no GDI.
 * It holds only AddFontMemResourceEx, which both dialogs call on Load before they hand the
 * same font to a PrivateFontCollection, and RemoveFontMemResourceEx, which they call on Dispose.
 * There is no GDI to register the font with, so the first reports one font and returns a
 * non-null handle, and the second has nothing to remove; libgdiplus draws from the collection.
 * BelnoVia's build compiles it into libgdi32.so; BelnoVia's App.config maps gdi32.dll to it.
 *
 * With Pango 1.44 and later (Debian's), libgdiplus 6.1 finds no font that was added to a
 * PrivateFontCollection: Pango lists the collection's fonts once, when libgdiplus attaches
 * the collection's empty FcConfig to its font map, before any font is added, so measuring a
 * font of that family fails with FontFamilyNotFound and the dialog never opens. The first
 * call therefore has Pango list a font map's fonts again whenever fonts were added since.
 */
#include <stdint.h>
#include <pango/pangocairo.h>
#include <pango/pangofc-fontmap.h>

static PangoFontset *(*load_fontset)(PangoFontMap *, PangoContext *, const PangoFontDescription *, PangoLanguage *);

static PangoFontset *load_fontset_with_added_fonts(PangoFontMap *map, PangoContext *context,
                                                   const PangoFontDescription *description, PangoLanguage *language)
{
    FcConfig *config = pango_fc_font_map_get_config(PANGO_FC_FONT_MAP(map));
    FcFontSet *added = config ? FcConfigGetFonts(config, FcSetApplication) : NULL;
    int count = added ? added->nfont : 0;

    if (count != GPOINTER_TO_INT(g_object_get_data(G_OBJECT(map), "listed-added-fonts")))
    {
        g_object_set_data(G_OBJECT(map), "listed-added-fonts", GINT_TO_POINTER(count));
        pango_fc_font_map_config_changed(PANGO_FC_FONT_MAP(map));
    }
    return load_fontset(map, context, description, language);
}

void *AddFontMemResourceEx(void *pbFont, uint32_t cbFont, void *pdv, uint32_t *pcFonts)
{
    if (!load_fontset)
    {
        PangoFontMapClass *fontMapClass = PANGO_FONT_MAP_GET_CLASS(pango_cairo_font_map_get_default());
        load_fontset = fontMapClass->load_fontset;
        fontMapClass->load_fontset = load_fontset_with_added_fonts;
    }
    *pcFonts = 1;
    return pbFont;
}

int RemoveFontMemResourceEx(void *fh)
{
    return fh != NULL;
}
