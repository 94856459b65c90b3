using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    partial class TransitionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label header;
        private System.Windows.Forms.TableLayoutPanel fieldsPanel;
        private System.Windows.Forms.Button doButton;
        private System.Windows.Forms.Button cancelTransitionButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.header = new System.Windows.Forms.Label();
            this.fieldsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.doButton = new System.Windows.Forms.Button();
            this.cancelTransitionButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // header
            // 
            this.header.AutoSize = true;
            this.header.Location = new System.Drawing.Point(12, 9);
            this.header.Name = "header";
            this.header.TabIndex = 0;
            // 
            // fieldsPanel
            // 
            this.fieldsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldsPanel.AutoScroll = true;
            this.fieldsPanel.ColumnCount = 2;
            this.fieldsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.fieldsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.fieldsPanel.Location = new System.Drawing.Point(12, 36);
            this.fieldsPanel.Name = "fieldsPanel";
            this.fieldsPanel.Size = new System.Drawing.Size(430, 200);
            this.fieldsPanel.TabIndex = 1;
            // 
            // doButton
            // 
            this.doButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.doButton.Location = new System.Drawing.Point(236, 246);
            this.doButton.Name = "doButton";
            this.doButton.Size = new System.Drawing.Size(100, 28);
            this.doButton.TabIndex = 2;
            this.doButton.Text = translate.TransitionDo;
            this.doButton.UseVisualStyleBackColor = true;
            this.doButton.Click += new System.EventHandler(this.DoButton_Click);
            // 
            // cancelTransitionButton
            // 
            this.cancelTransitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelTransitionButton.Location = new System.Drawing.Point(342, 246);
            this.cancelTransitionButton.Name = "cancelTransitionButton";
            this.cancelTransitionButton.Size = new System.Drawing.Size(100, 28);
            this.cancelTransitionButton.TabIndex = 3;
            this.cancelTransitionButton.Text = translate.Cancel;
            this.cancelTransitionButton.UseVisualStyleBackColor = true;
            this.cancelTransitionButton.Click += new System.EventHandler(this.CancelTransitionButton_Click);
            // 
            // TransitionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 286);
            this.Controls.Add(this.cancelTransitionButton);
            this.Controls.Add(this.doButton);
            this.Controls.Add(this.fieldsPanel);
            this.Controls.Add(this.header);
            this.Name = "TransitionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = translate.TransitionSchema;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
