/*
 * Main window that opens the two modal dialogs and shows what they stored. Each dialog gets this
 * form as its owner, casts Owner back to this type and assigns the public string fields. After
 * ShowDialog returns, showValues rebuilds both labels from all four fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoVia
{
    /// <summary>
    /// The main window. Its buttons open the two dialogs, owned by it, which write their values to
    /// the four fields below; the labels show them once a dialog closes.
    /// </summary>
    public class FormBelnoVia : Form
    {
        /// <summary>
        /// These start empty, so before any dialog succeeds the flight label reads "Flight: "
        /// followed by one more space.
        /// </summary>
        public string airlineText = "";
        public string flightNumberText = "";
        public string depText = "";
        public string arrText = "";

        private Button btnFlightInfo;
        private Button btnDepArr;
        private Label lblFlightInfo;
        private Label lblDepArr;

        private System.ComponentModel.IContainer components = null;

        public FormBelnoVia()
        {
            InitializeComponent();
        }

        private void btnFlightInfo_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog, and with it its font memory, once the modal
            // loop ends; the values it wrote survive because they live on this form.
            using (FormAddFlightInfo form = new FormAddFlightInfo())
            {
                form.ShowDialog(this);
            }
            // Runs after every close, Cancel included, so the labels may simply redraw unchanged
            // values.
            showValues();
        }

        private void btnDepArr_Click(object sender, EventArgs e)
        {
            using (FormDepArr form = new FormDepArr())
            {
                form.ShowDialog(this);
            }
            showValues();
        }

        private void showValues()
        {
            // Airline "ABC" and flight "123" give "Flight: ABC 123"; departure "AAAA" and arrival
            // "BBBB" give "Route: AAAA - BBBB".
            lblFlightInfo.Text = "Flight: " + airlineText + " " + flightNumberText;
            lblDepArr.Text = "Route: " + depText + " - " + arrText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnFlightInfo = new Button();
            this.btnDepArr = new Button();
            this.lblFlightInfo = new Label();
            this.lblDepArr = new Label();
            this.SuspendLayout();
            // 
            // btnFlightInfo
            // 
            this.btnFlightInfo.Location = new Point(12, 12);
            this.btnFlightInfo.Name = "btnFlightInfo";
            this.btnFlightInfo.Size = new Size(200, 23);
            this.btnFlightInfo.TabIndex = 0;
            this.btnFlightInfo.Text = "Add/Edit Flight Info";
            this.btnFlightInfo.UseVisualStyleBackColor = true;
            this.btnFlightInfo.Click += new EventHandler(this.btnFlightInfo_Click);
            // 
            // lblFlightInfo
            // 
            this.lblFlightInfo.AutoSize = true;
            this.lblFlightInfo.Location = new Point(12, 44);
            this.lblFlightInfo.Name = "lblFlightInfo";
            this.lblFlightInfo.TabIndex = 1;
            this.lblFlightInfo.Text = "Flight:";
            // 
            // btnDepArr
            // 
            this.btnDepArr.Location = new Point(12, 76);
            this.btnDepArr.Name = "btnDepArr";
            this.btnDepArr.Size = new Size(200, 23);
            this.btnDepArr.TabIndex = 2;
            this.btnDepArr.Text = "Departure and Arrival airport";
            this.btnDepArr.UseVisualStyleBackColor = true;
            this.btnDepArr.Click += new EventHandler(this.btnDepArr_Click);
            // 
            // lblDepArr
            // 
            this.lblDepArr.AutoSize = true;
            this.lblDepArr.Location = new Point(12, 108);
            this.lblDepArr.Name = "lblDepArr";
            this.lblDepArr.TabIndex = 3;
            this.lblDepArr.Text = "Route:";
            // 
            // FormBelnoVia
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(289, 140);
            this.Controls.Add(this.lblDepArr);
            this.Controls.Add(this.btnDepArr);
            this.Controls.Add(this.lblFlightInfo);
            this.Controls.Add(this.btnFlightInfo);
            this.Name = "FormBelnoVia";
            this.Text = "BelnoVia";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
