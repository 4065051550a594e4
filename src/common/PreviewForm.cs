/*
 * Shows a print preview of a PrintDocument handed in by the caller and prints it on request.
 * SetPrintDocument wires the same document to the preview control, the print dialog and the print
 * button, so it must be called before the print button is used.
 */
using System;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class PreviewForm : BaseForm
    {
        public PreviewForm()
            : base()
        {
			InitializeComponent();
        }

        public PreviewForm(System.Drawing.Printing.PrintDocument printDocument)
            : this()
        {
            SetPrintDocument(printDocument);
        }

        public void SetPrintDocument(System.Drawing.Printing.PrintDocument printDocument)
        {
            pd = printDocument;
            printDialog1.Document = printDocument;
            printPreviewControl1.Document = printDocument;
            printPreviewControl1.Show();
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // Both OK and Yes print with the printer chosen in the dialog; any other result leaves
            // the document untouched.
            switch (printDialog1.ShowDialog())
            {
                case DialogResult.Yes:
                case DialogResult.OK:
                    pd.PrinterSettings = printDialog1.PrinterSettings;
                    // Mono's preview leaves its preview controller on the document, which would
                    // send this print to the preview again; the default controller prints.
                    pd.PrintController = new PrintControllerWithStatusDialog(new System.Drawing.Printing.StandardPrintController());
                    pd.Print();
                    break;
            }
        }

		protected override void Dispose(bool disposing)
		{

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Row 0 holds the preview at 100% height, and the buttons sit right-docked in an
		/// auto-sized row 3; the print-settings button is created hidden.
		/// </summary>
		private void InitializeComponent()
		{
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.printButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.execButtonBase1 = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.closeButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.printPreviewControl1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(944, 682);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // printPreviewControl1
            // 
            this.printPreviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreviewControl1.Location = new System.Drawing.Point(3, 3);
            this.printPreviewControl1.Name = "printPreviewControl1";
            this.printPreviewControl1.Size = new System.Drawing.Size(938, 640);
            this.printPreviewControl1.TabIndex = 7;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.printButton);
            this.flowLayoutPanel1.Controls.Add(this.execButtonBase1);
            this.flowLayoutPanel1.Controls.Add(this.closeButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(383, 649);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(558, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(3, 3);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(180, 24);
            this.printButton.TabIndex = 1;
            this.printButton.Text = "印刷";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // execButtonBase1
            // 
            this.execButtonBase1.Location = new System.Drawing.Point(189, 3);
            this.execButtonBase1.Name = "execButtonBase1";
            this.execButtonBase1.Size = new System.Drawing.Size(180, 24);
            this.execButtonBase1.TabIndex = 2;
            this.execButtonBase1.Text = "印刷設定";
            this.execButtonBase1.UseVisualStyleBackColor = true;
            this.execButtonBase1.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.ClickToClose = true;
            this.closeButton.Location = new System.Drawing.Point(375, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(180, 24);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // PreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 682);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "PreviewForm";
            this.Text = "印刷プレビュー";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Document that printing acts on; it stays null after the parameterless constructor until
        /// SetPrintDocument is called.
        /// </summary>
        private System.Drawing.Printing.PrintDocument pd;

        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ExecButtonBase printButton;
        private ExecButtonBase execButtonBase1;
        private ExecButtonBase closeButton;
        private System.Windows.Forms.PrintPreviewControl printPreviewControl1;
		private System.ComponentModel.IContainer components = null;
    }
}
