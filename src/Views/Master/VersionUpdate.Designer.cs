namespace FirmaDigital.Views.Master
{
    partial class VersionUpdate
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionUpdate));
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblVersionInstaladaTitulo = new System.Windows.Forms.Label();
            this.lblVersionActualTitulo = new System.Windows.Forms.Label();
            this.lblVersionInstalada = new System.Windows.Forms.Label();
            this.lblVersionActual = new System.Windows.Forms.Label();
            this.btnActualizar = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitulo
            // 
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.Location = new System.Drawing.Point(12, 29);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(420, 77);
            this.lblTitulo.TabIndex = 0;
            this.lblTitulo.Text = "Es necesario tener la última versión de firmadoc. ¿Deseas actualizar la aplicación" +
    "?";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVersionInstaladaTitulo
            // 
            this.lblVersionInstaladaTitulo.AutoSize = true;
            this.lblVersionInstaladaTitulo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionInstaladaTitulo.Location = new System.Drawing.Point(152, 139);
            this.lblVersionInstaladaTitulo.Name = "lblVersionInstaladaTitulo";
            this.lblVersionInstaladaTitulo.Size = new System.Drawing.Size(158, 22);
            this.lblVersionInstaladaTitulo.TabIndex = 1;
            this.lblVersionInstaladaTitulo.Text = "Versión instalada:";
            // 
            // lblVersionActualTitulo
            // 
            this.lblVersionActualTitulo.AutoSize = true;
            this.lblVersionActualTitulo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionActualTitulo.Location = new System.Drawing.Point(179, 177);
            this.lblVersionActualTitulo.Name = "lblVersionActualTitulo";
            this.lblVersionActualTitulo.Size = new System.Drawing.Size(133, 22);
            this.lblVersionActualTitulo.TabIndex = 2;
            this.lblVersionActualTitulo.Text = "Ultima versión:";
            // 
            // lblVersionInstalada
            // 
            this.lblVersionInstalada.AutoSize = true;
            this.lblVersionInstalada.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionInstalada.Location = new System.Drawing.Point(327, 143);
            this.lblVersionInstalada.Name = "lblVersionInstalada";
            this.lblVersionInstalada.Size = new System.Drawing.Size(52, 18);
            this.lblVersionInstalada.TabIndex = 3;
            this.lblVersionInstalada.Text = "1.0.0.0";
            // 
            // lblVersionActual
            // 
            this.lblVersionActual.AutoSize = true;
            this.lblVersionActual.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionActual.Location = new System.Drawing.Point(327, 181);
            this.lblVersionActual.Name = "lblVersionActual";
            this.lblVersionActual.Size = new System.Drawing.Size(52, 18);
            this.lblVersionActual.TabIndex = 4;
            this.lblVersionActual.Text = "1.0.0.0";
            // 
            // btnActualizar
            // 
            this.btnActualizar.Location = new System.Drawing.Point(108, 224);
            this.btnActualizar.Name = "btnActualizar";
            this.btnActualizar.Size = new System.Drawing.Size(231, 52);
            this.btnActualizar.TabIndex = 5;
            this.btnActualizar.Text = "Actualizar";
            this.btnActualizar.UseVisualStyleBackColor = true;
            this.btnActualizar.Click += new System.EventHandler(this.btnActualizar_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(25, 109);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(110, 110);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // VersionUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(437, 288);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnActualizar);
            this.Controls.Add(this.lblVersionActual);
            this.Controls.Add(this.lblVersionInstalada);
            this.Controls.Add(this.lblVersionActualTitulo);
            this.Controls.Add(this.lblVersionInstaladaTitulo);
            this.Controls.Add(this.lblTitulo);
            this.Font = new System.Drawing.Font("Arial", 11.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "VersionUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firmadoc - Hay una nueva versión disponible";
            this.Load += new System.EventHandler(this.VersionUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
