using System.Drawing;
using System.Windows.Forms;


namespace FirmaDigital.Models.extender
{
    
    /// <summary>
    /// Checkbox cell that can be drawn disabled. Enabled only changes painting here; it does not
    /// block clicks or value edits.
    /// </summary>
    internal class DataGridViewDisableCheckBoxCell:DataGridViewCheckBoxCell
    {
        private bool enabledValue;
        //Enabled property.  
        public bool Enabled
        {
            get {
                return enabledValue;
            }
            set
            {
                enabledValue = value;
            }
        }

        // Constructor.  
        public DataGridViewDisableCheckBoxCell():base()
        {
            
        }

        //Method to draw the checkbox.  
        protected override void Paint(Graphics graphics, Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates elementState, object value,
            object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {

            // Painting is done entirely by this method and base.Paint is never called, so the
            // background, border and box must all be drawn here.
            SolidBrush BackgroundColor = new SolidBrush(cellStyle.BackColor);
            graphics.FillRectangle(BackgroundColor, cellBounds);
            BackgroundColor.Dispose();

            this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);


            // The area rectangle is computed but never used; the box is positioned from cellBounds
            // alone.
            Rectangle border = this.BorderWidths(advancedBorderStyle);
            Rectangle area = cellBounds; // spot to render the control
            area.X += border.X;
            area.Y += border.Y;
            area.Height -= border.Height;
            area.Width -= border.Width;

            // Centers a glyph about 14 px square. For a 100x22 cell at (0,0) this gives (43,4).
            Point Location = new Point(cellBounds.X + cellBounds.Width / 2 - 7, cellBounds.Y + cellBounds.Height / 2 - 7);

            if (enabledValue)
            {
                CheckState checkState = CheckState.Unchecked;
                // Mono passes the value from before the click for the current cell; draw the edited value.
                formattedValue = GetEditedFormattedValue(rowIndex, DataGridViewDataErrorContexts.Formatting);

                // Null and unrecognized values draw unchecked. Indeterminate CheckState also draws
                // unchecked, because only Checked is tested below.
                if (formattedValue != null)
                {
                    if (formattedValue is CheckState)
                    {
                        checkState = (CheckState)formattedValue;
                    }
                    else if (formattedValue is System.Boolean)
                    {
                        if ((bool)formattedValue)
                        {
                            checkState = CheckState.Checked;
                        }
                    }

                }
                CheckBoxRenderer.DrawCheckBox(graphics, Location, checkState == CheckState.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
            }
            else
                CheckBoxRenderer.DrawCheckBox(graphics, Location, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);

        }

        //Clone Method  
        public override object Clone()
        {
            // The grid copies CellTemplate through Clone to make each new cell, so Enabled has to
            // be copied here or new cells would lose it.
            DataGridViewDisableCheckBoxCell cell = (DataGridViewDisableCheckBoxCell)base.Clone();
            //Clone the enabled property.  
            cell.Enabled = this.Enabled;
            return cell;
        }
    }

    /// <summary>
    /// Columna que contiene el Cell del Checkbox
    /// </summary>
    internal class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        /// <summary>
        /// Contructor de la celda - CheckBox
        /// </summary>
        public DataGridViewDisableCheckBoxColumn() : base()
        {
            //Set cell template to disable checkbox custom cell.  
            this.CellTemplate = new DataGridViewDisableCheckBoxCell();
        }
    }

    /// <summary>
    /// Columna que contiene el Cell del Button
    /// </summary>
    internal class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        /// <summary>
        /// Contructor de la celda - Button
        /// </summary>
        public DataGridViewDisableButtonColumn() : base()
        {
            //Set cell template to disable Button custom cell.  
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }

    /// <summary>
    /// Button cell that holds an Enabled flag. Since Paint is not overridden, the flag does not
    /// change how the button looks.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        private bool enabledValue;
        //Enabled property.  
        public bool Enabled
        {
            get
            {
                return enabledValue;
            }
            set
            {
                enabledValue = value;
            }
        }

        // Constructor.  
        public DataGridViewDisableButtonCell() : base()
        {

        }

        //Clone Method  
        public override object Clone()
        {
            // The flag is copied so that cells made from the template keep it.
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            //Clone the enabled property.  
            cell.Enabled = this.Enabled;
            return cell;
        }
    }
}
