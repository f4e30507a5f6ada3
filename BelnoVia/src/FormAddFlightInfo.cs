/*
 * Dialog code that takes an airline name and a flight number, checks only their lengths, and on
 * success writes both into public fields of the owning main window before closing. The airline can
 * be kept in user settings, and the constructor reads it back so that a later dialog starts
 * pre-filled. On Load an embedded font is copied into unmanaged memory, registered with both GDI
 * and a GDI+ private collection, and applied to most controls. Dispose unregisters and frees that
 * memory after the base form has released its controls.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BelnoVia.Properties;

namespace BelnoVia
{
    /// <summary>
    /// Dialog that collects an airline name and flight number and writes both to the owner form.
    /// Owner must be a FormBelnoVia, or the cast on submit throws.
    /// </summary>
    public class FormAddFlightInfo : Form
    {
        /// <summary>
        /// AddFontMemResourceEx makes the font bytes known to GDI for this process, and returns the
        /// handle that RemoveFontMemResourceEx later takes.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbfont, uint cbfont, IntPtr pvd, [In] ref uint pcFonts);
        [DllImport("gdi32.dll", EntryPoint = "RemoveFontMemResourceEx")]
        private static extern bool RemoveFontMemResourceEx(IntPtr fh);

        /// <summary>
        /// Null until loadFont2 runs on Load, so AllocFont2 cannot be called any earlier.
        /// </summary>
        private FontFamily ff2;
        private Font font2;
        // ff2 belongs to this collection, which must live as long as its fonts are drawn.
        private PrivateFontCollection pfc;
        // The font's memory, which pfc reads, and its GDI registration; Dispose releases both.
        private IntPtr data;
        private IntPtr fontHandle;

        private Label lbl1;
        private Label lblAirline;
        private Label lblFlightNumber;
        private TextBox txtAirline;
        private TextBox txtFlightNumber;
        private Button btnCancel;
        private Button btnSubmit;
        private CheckBox chkRemember;
        private Label lblResult;

        private System.ComponentModel.IContainer components = null;

        public FormAddFlightInfo()
        {
            InitializeComponent();

            // A saved airline fills the field, ticks Remember and moves focus to the flight
            // number, so only the number needs typing.
            if (Settings.Default.Airline != string.Empty)
            {
                txtAirline.Text = Settings.Default.Airline;
                chkRemember.Checked = true;
                this.ActiveControl = txtFlightNumber;
            }
        }

        /// <summary>
        /// The form, both text boxes and the submit button share this handler. Return submits and
        /// Escape closes without writing anything.
        /// </summary>
        private void FormAddFlightInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // PerformClick routes through btnSubmit_Click, so keyboard and mouse submission
                // share one length check.
                this.btnSubmit.PerformClick();
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Each field needs at least three characters, so "AB" is rejected and the dialog stays
            // open showing the message.
            if (txtAirline.Text.Length < 3 || txtFlightNumber.Text.Length < 3)
            {
                // The typed text is kept, so the user can correct it and submit again.
                lblResult.Text = "Your Airline Name or Flight Number is not valid.";
            }
            else
            {
                ((FormBelnoVia)Owner).airlineText = txtAirline.Text;
                ((FormBelnoVia)Owner).flightNumberText = txtFlightNumber.Text;
                // The main window reads the two fields only after its ShowDialog call returns,
                // which happens once Close below runs.
                lblResult.Text = "";

                // Unticking Remember clears the stored airline, so the next dialog opens empty.
                if (chkRemember.Checked)
                {
                    // Without Save the new value would last only for this run; Save writes the
                    // user-scoped setting so the next launch sees it.
                    Settings.Default.Airline = txtAirline.Text;
                    Settings.Default.Save();
                }
                else
                {
                    Settings.Default.Airline = "";
                    Settings.Default.Save();
                }
                this.Close();
            }
        }

        /// <summary>
        /// Loads the embedded font into unmanaged memory for GDI and GDI+. ff2 is the first family
        /// found.
        /// </summary>
        private void loadFont2()
        {
            byte[] fontData = Resources.ARLRDBD;
            int fdLen = Resources.ARLRDBD.Length;
            // AllocCoTaskMem gives a fixed block that the garbage collector never moves, which
            // both native font calls need as their pointer.
            data = Marshal.AllocCoTaskMem(fdLen);
            Marshal.Copy(fontData, 0, data, fdLen);
            uint cFonts = 0;
            // cFonts receives the number of fonts GDI installed from the block. The GDI
            // registration serves natively drawn controls such as the text boxes, while pfc serves
            // GDI+ drawing.
            fontHandle = AddFontMemResourceEx(data, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            pfc = new PrivateFontCollection();
            pfc.AddMemoryFont(data, fdLen);
            // With no family in the resource, this index throws during Load.
            ff2 = pfc.Families[0];
            font2 = new Font(ff2, 15, FontStyle.Bold);
        }

        /// <summary>
        /// f is not used. Each control gets ff2 at the given size in Regular style.
        /// </summary>
        private void AllocFont2(Font f, Control c, float size)
        {
            // Every call site passes 9, which replaces the designer sizes of 8.25 to 9.75 points,
            // so all listed controls end up at one size.
            c.Font = new Font(ff2, size, FontStyle.Regular);
        }

        /// <summary>
        /// lblResult is not listed, so it keeps its designer font.
        /// </summary>
        private void FormAddFlightInfo_Load(object sender, EventArgs e)
        {
            // Must come first, because AllocFont2 reads ff2.
            loadFont2();
            AllocFont2(font2, lbl1, 9);
            AllocFont2(font2, lblAirline, 9);
            AllocFont2(font2, lblFlightNumber, 9);
            AllocFont2(font2, txtAirline, 9);
            AllocFont2(font2, txtFlightNumber, 9);
            AllocFont2(font2, chkRemember, 9);
            AllocFont2(font2, btnSubmit, 9);
            AllocFont2(font2, btnCancel, 9);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The pfc test also tells whether Load ever ran, since a form disposed before being
            // shown never set data or fontHandle. Running base.Dispose first removes the controls
            // that use ff2 before its collection and memory go away.
            if (disposing && (pfc != null))
            {
                RemoveFontMemResourceEx(fontHandle);
                pfc.Dispose();
                Marshal.FreeCoTaskMem(data);
            }
        }

        /// <summary>
        /// Tab order follows TabIndex 1 to 5: airline box, Remember, flight number, Submit, Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddFlightInfo));
            this.lbl1 = new Label();
            this.lblAirline = new Label();
            this.lblFlightNumber = new Label();
            this.txtAirline = new TextBox();
            this.txtFlightNumber = new TextBox();
            this.btnCancel = new Button();
            this.btnSubmit = new Button();
            this.chkRemember = new CheckBox();
            this.lblResult = new Label();
            this.SuspendLayout();
            // 
            // lbl1
            // 
            this.lbl1.Font = new Font("Arial Rounded MT Bold", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbl1.Location = new Point(12, 21);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new Size(243, 40);
            this.lbl1.TabIndex = 0;
            this.lbl1.Text = "Add or Edit your Airline Name and Flight Number:";
            // 
            // lblAirline
            // 
            this.lblAirline.AutoSize = true;
            this.lblAirline.Font = new Font("Arial Rounded MT Bold", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAirline.Location = new Point(12, 66);
            this.lblAirline.Name = "lblAirline";
            this.lblAirline.Size = new Size(95, 15);
            this.lblAirline.TabIndex = 1;
            this.lblAirline.Text = "Airline Name:";
            // 
            // lblFlightNumber
            // 
            this.lblFlightNumber.AutoSize = true;
            this.lblFlightNumber.Font = new Font("Arial Rounded MT Bold", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFlightNumber.Location = new Point(12, 120);
            this.lblFlightNumber.Name = "lblFlightNumber";
            this.lblFlightNumber.Size = new Size(103, 15);
            this.lblFlightNumber.TabIndex = 2;
            this.lblFlightNumber.Text = "Flight Number:";
            // 
            // txtAirline
            // 
            this.txtAirline.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtAirline.Location = new Point(114, 64);
            this.txtAirline.Name = "txtAirline";
            this.txtAirline.Size = new Size(118, 21);
            this.txtAirline.TabIndex = 1;
            this.txtAirline.KeyDown += new KeyEventHandler(this.FormAddFlightInfo_KeyDown);
            // 
            // txtFlightNumber
            // 
            this.txtFlightNumber.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtFlightNumber.Location = new Point(114, 118);
            this.txtFlightNumber.Name = "txtFlightNumber";
            this.txtFlightNumber.Size = new Size(118, 21);
            this.txtFlightNumber.TabIndex = 3;
            this.txtFlightNumber.KeyDown += new KeyEventHandler(this.FormAddFlightInfo_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = Resources.button;
            this.btnCancel.Location = new Point(157, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.FlatStyle = FlatStyle.Flat;
            this.btnSubmit.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmit.Image = Resources.button;
            this.btnSubmit.Location = new Point(76, 160);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(75, 23);
            this.btnSubmit.TabIndex = 4;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            this.btnSubmit.KeyDown += new KeyEventHandler(this.FormAddFlightInfo_KeyDown);
            // 
            // chkRemember
            // 
            this.chkRemember.AutoSize = true;
            this.chkRemember.Font = new Font("Arial Rounded MT Bold", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkRemember.Location = new Point(114, 92);
            this.chkRemember.Name = "chkRemember";
            this.chkRemember.Size = new Size(124, 16);
            this.chkRemember.TabIndex = 2;
            this.chkRemember.Text = "Remember Airline";
            this.chkRemember.UseVisualStyleBackColor = true;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Font = new Font("Arial Rounded MT Bold", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblResult.ForeColor = Color.Red;
            this.lblResult.Location = new Point(12, 194);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(0, 12);
            this.lblResult.TabIndex = 8;
            // 
            // FormAddFlightInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(289, 217);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.chkRemember);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtFlightNumber);
            this.Controls.Add(this.txtAirline);
            this.Controls.Add(this.lblFlightNumber);
            this.Controls.Add(this.lblAirline);
            this.Controls.Add(this.lbl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddFlightInfo";
            this.Text = "Add/Edit Flight Info";
            this.Load += new EventHandler(this.FormAddFlightInfo_Load);
            this.KeyDown += new KeyEventHandler(this.FormAddFlightInfo_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
