/*
 * Dialog code that collects two four-character airport codes, shows them in upper case, and asks a
 * remote service named in application settings whether they are valid. Submit checks the lengths
 * locally, builds a form-encoded body and calls fetchAirportsValidation. That method sends the
 * request synchronously from the click handler and interprets the reply. The embedded-font loading
 * on Load and the release in Dispose follow the same steps as in FormAddFlightInfo.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net;
using System.Text;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BelnoVia
{
    /// <summary>
    /// Dialog for departure and arrival ICAO codes. An online service checks them, and only a
    /// "Valid" answer writes them to the owner form, which must be a FormBelnoVia.
    /// </summary>
    public class FormDepArr : Form
    {
        /// <summary>
        /// Each form instance registers and later removes its own copy of the font with GDI.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbfont, uint cbfont, IntPtr pvd, [In] ref uint pcFonts);
        [DllImport("gdi32.dll", EntryPoint = "RemoveFontMemResourceEx")]
        private static extern bool RemoveFontMemResourceEx(IntPtr fh);

        /// <summary>
        /// Null until loadFont2 runs on Load.
        /// </summary>
        private FontFamily ff2;
        private Font font2;
        // ff2 belongs to this collection, which must live as long as its fonts are drawn.
        private PrivateFontCollection pfc;
        // The font's memory, which pfc reads, and its GDI registration; Dispose releases both.
        private IntPtr data;
        private IntPtr fontHandle;

        private Label lbl1;
        private Label lblDeparture;
        private TextBox txtDeparture;
        private TextBox txtArrival;
        private Label lblArrival;
        private Button btnSubmit;
        private Button btnCancel;
        private Label lblResult;

        private System.ComponentModel.IContainer components = null;

        public FormDepArr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Switches the box to upper case on the first edit. Later edits set the same value again.
        /// </summary>
        private void txtDepartureChanged(object sender, EventArgs e)
        {
            txtDeparture.CharacterCasing = CharacterCasing.Upper;
        }

        private void txtArrivalChanged(object sender, EventArgs e)
        {
            txtArrival.CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// The form, both text boxes and the submit button share this handler. Return submits and
        /// Escape closes without writing anything.
        /// </summary>
        private void FormDepArr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Going through PerformClick keeps the four-character check in btnSubmit_Click in
                // front of every request.
                this.btnSubmit.PerformClick();
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Posts the form-encoded pair and acts on the exact response body. "Valid" copies both
        /// codes to the owner and closes. The three not-valid answers show a red message naming the
        /// rejected codes. Any other body, or any exception (including a non-success HTTP status,
        /// which GetResponse throws), leaves the dialog open with no new message.
        /// </summary>
        public void fetchAirportsValidation(string postAirports)
        {
            string responseString = string.Empty;
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(postAirports);
                // The setting value is followed by a fixed path, so a setting ending in "/" yields
                // a double slash before the file name.
                string baseUrl = Properties.Settings.Default.FlightTrackingServer + "/fetchairportsvalidation.php";

                // WebRequest.Create returns an HttpWebRequest for http and https addresses. Any
                // other scheme makes this cast throw, and the catch below absorbs that.
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(baseUrl);
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                // Must equal the byte count written below. For "depICAO=AAAA&arrICAO=BBBB" that is
                // 25 bytes.
                httpRequest.ContentLength = bytes.Length;

                // Disposing the request stream completes the body before GetResponse is called.
                using (Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }

                // GetResponse blocks until the server answers, and the window stays unresponsive
                // for that time because this runs in a click handler.
                HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();

                // A success status other than 200 skips the body, so nothing on screen changes.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream dataStream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(dataStream, Encoding.UTF8))
                    {
                        string result = reader.ReadToEnd();

                        // The match is exact and case-sensitive, so a body with trailing
                        // whitespace or a newline matches none of these answers.
                        if (result == "Valid")
                        {
                            ((FormBelnoVia)Owner).depText = txtDeparture.Text;
                            ((FormBelnoVia)Owner).arrText = txtArrival.Text;
                            lblResult.Text = "";
                            // Close inside the reader block is allowed. The checks below still
                            // run, but none can match once the result was "Valid".
                            this.Close();
                        }
                        // These are separate ifs, but the four answers are distinct strings, so at
                        // most one branch acts.
                        if (result == "depNotValid")
                        {
                            lblResult.ForeColor = Color.Red;
                            lblResult.Text = txtDeparture.Text + " is not valid";
                        }
                        if (result == "arrNotValid")
                        {
                            lblResult.ForeColor = Color.Red;
                            lblResult.Text = txtArrival.Text + " is not valid";
                        }
                        if (result == "bothNotValid")
                        {
                            lblResult.ForeColor = Color.Red;
                            // Codes "AAAA" and "BBBB" give "AAAA and BBBB are not valid".
                            lblResult.Text = txtDeparture.Text + " and " + txtArrival.Text + " are not valid";
                        }
                    }
                }
                response.Close();

                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    responseString = reader.ReadToEnd();
                }
            }
            catch (System.Exception)
            {
                return;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Both codes must be exactly four characters. Other lengths are rejected here without
            // any request.
            if (txtArrival.Text.Length == 4 && txtDeparture.Text.Length == 4)
            {
                string depIcao = txtDeparture.Text;
                string arrIcao = txtArrival.Text;

                // Codes "AAAA" and "BBBB" give "depICAO=AAAA&arrICAO=BBBB".
                string postData = string.Format("depICAO={0}&arrICAO={1}", depIcao, arrIcao);
                // The method reads both text boxes again for the owner fields and the messages,
                // rather than parsing postData.
                fetchAirportsValidation(postData);
            }
            else
            {
                // Either box having the wrong length lands here; "AAA" and "AAAAA" are both
                // rejected without a request.
                lblResult.Text = "Enter airports correctly.";
            }
        }

        /// <summary>
        /// Loads the embedded font into unmanaged memory for GDI and GDI+. ff2 is the first family
        /// found.
        /// </summary>
        private void loadFont2()
        {
            byte[] fontData = Properties.Resources.ARLRDBD;
            int fdLen = Properties.Resources.ARLRDBD.Length;
            // A fixed unmanaged block is used because both native font calls read from the
            // pointer.
            data = Marshal.AllocCoTaskMem(fdLen);
            Marshal.Copy(fontData, 0, data, fdLen);
            uint cFonts = 0;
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
            // Every call site passes 9, so all listed controls share one size.
            c.Font = new Font(ff2, size, FontStyle.Regular);
        }

        /// <summary>
        /// lblResult is not listed, so it keeps its designer font.
        /// </summary>
        private void FormDepArr_Load(object sender, EventArgs e)
        {
            // Must come first, because AllocFont2 reads ff2.
            loadFont2();
            AllocFont2(font2, lbl1, 9);
            AllocFont2(font2, lblDeparture, 9);
            AllocFont2(font2, lblArrival, 9);
            AllocFont2(font2, txtDeparture, 9);
            AllocFont2(font2, txtArrival, 9);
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
            // The pfc test tells whether Load ran. Base disposal goes first so that no control
            // still uses ff2 when its memory is freed.
            if (disposing && (pfc != null))
            {
                RemoveFontMemResourceEx(fontHandle);
                pfc.Dispose();
                Marshal.FreeCoTaskMem(data);
            }
        }

        /// <summary>
        /// Tab order follows TabIndex: departure box 2, arrival box 4, Submit 5, Cancel 6.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDepArr));
            this.lbl1 = new Label();
            this.lblDeparture = new Label();
            this.txtDeparture = new TextBox();
            this.txtArrival = new TextBox();
            this.lblArrival = new Label();
            this.btnSubmit = new Button();
            this.btnCancel = new Button();
            this.lblResult = new Label();
            this.SuspendLayout();
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Font = new Font("Arial Rounded MT Bold", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbl1.Location = new Point(12, 18);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new Size(246, 15);
            this.lbl1.TabIndex = 0;
            this.lbl1.Text = "Enter Departure and Arrival airports:";
            // 
            // lblDeparture
            // 
            this.lblDeparture.AutoSize = true;
            this.lblDeparture.Font = new Font("Arial Rounded MT Bold", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeparture.Location = new Point(13, 56);
            this.lblDeparture.Name = "lblDeparture";
            this.lblDeparture.Size = new Size(172, 15);
            this.lblDeparture.TabIndex = 1;
            this.lblDeparture.Text = "Departure airport (ICAO):";
            // 
            // txtDeparture
            // 
            this.txtDeparture.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtDeparture.Location = new Point(191, 54);
            this.txtDeparture.Name = "txtDeparture";
            this.txtDeparture.Size = new Size(52, 21);
            this.txtDeparture.TabIndex = 2;
            this.txtDeparture.TextChanged += new EventHandler(this.txtDepartureChanged);
            this.txtDeparture.KeyDown += new KeyEventHandler(this.FormDepArr_KeyDown);
            // 
            // txtArrival
            // 
            this.txtArrival.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtArrival.Location = new Point(191, 90);
            this.txtArrival.Name = "txtArrival";
            this.txtArrival.Size = new Size(52, 21);
            this.txtArrival.TabIndex = 4;
            this.txtArrival.TextChanged += new EventHandler(this.txtArrivalChanged);
            this.txtArrival.KeyDown += new KeyEventHandler(this.FormDepArr_KeyDown);
            // 
            // lblArrival
            // 
            this.lblArrival.AutoSize = true;
            this.lblArrival.Font = new Font("Arial Rounded MT Bold", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblArrival.Location = new Point(13, 92);
            this.lblArrival.Name = "lblArrival";
            this.lblArrival.Size = new Size(149, 15);
            this.lblArrival.TabIndex = 3;
            this.lblArrival.Text = "Arrival airport (ICAO):";
            // 
            // btnSubmit
            // 
            this.btnSubmit.FlatStyle = FlatStyle.Flat;
            this.btnSubmit.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmit.Image = Properties.Resources.button;
            this.btnSubmit.Location = new Point(91, 128);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(71, 23);
            this.btnSubmit.TabIndex = 5;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            this.btnSubmit.KeyDown += new KeyEventHandler(this.FormDepArr_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = Properties.Resources.button;
            this.btnCancel.Location = new Point(172, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(71, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Font = new Font("Arial Rounded MT Bold", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblResult.ForeColor = Color.Red;
            this.lblResult.Location = new Point(13, 159);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(0, 14);
            this.lblResult.TabIndex = 7;
            // 
            // FormDepArr
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(264, 184);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.txtArrival);
            this.Controls.Add(this.lblArrival);
            this.Controls.Add(this.txtDeparture);
            this.Controls.Add(this.lblDeparture);
            this.Controls.Add(this.lbl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDepArr";
            this.Text = "Departure and Arrival airport";
            this.Load += new EventHandler(this.FormDepArr_Load);
            this.KeyDown += new KeyEventHandler(this.FormDepArr_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
