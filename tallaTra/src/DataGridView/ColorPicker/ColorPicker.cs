/*
 * Hosts a ComboBoxDisplay that fills the control and turns its drop-down into a colour dialog.
 * Opening the combo raises DroppedDownChanged, and HandleDroppedDownChanged then calls
 * ShowDropDown, which runs CustomColorEditor through a WindowsFormsEditorService bound to this
 * control. A confirmed choice becomes Color, and unless it is white it moves to the front of the
 * stored custom-colour list before that list is written back. Each change to Color that differs
 * from the current one goes through NotifyDataGridViewOfValueChange, a hook for subclasses. Most
 * steps log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using ELSAVIO.Common.Logging;

namespace tallaTra.DataGridView.ColorPicker
{
    public class ColorPicker : Control
    {
        private ComboBoxDisplay comboBoxDisplay;
        /// <summary>
        /// Provider handed to the colour editor; ShowDropDown reads its Canceled flag to tell
        /// whether the user dismissed the dialog.
        /// </summary>
        private WindowsFormsEditorService editorService;

        /// <summary>
        /// The combo is set through the property so the drop-down handler is attached before the
        /// service is created; an exception here is logged and leaves the control partly built.
        /// </summary>
        public ColorPicker(Color c)
        {
            try
            {
                this.ComboBoxDisplay = new ComboBoxDisplay();

                this.ComboBoxDisplay.Color = c;
                this.ComboBoxDisplay.Text = c.Name;

                editorService = new WindowsFormsEditorService(this);
                this.TabStop = false;
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        public ColorPicker()  
        : this(System.Drawing.Color.FromName("Black"))
        {
        }

        public void DropDown()
        {
            // Toggling DroppedDown raises DroppedDownChanged, so this opens or closes the colour
            // dialog through HandleDroppedDownChanged.
            comboBoxDisplay.DroppedDown = !comboBoxDisplay.DroppedDown;
        }

        public ComboBoxDisplay ComboBoxDisplay
        {
            get
            {
                return this.comboBoxDisplay;
            }

            set
            {
                // Removes every child control, not only the previous combo; a null value leaves
                // the control empty and unhooked.
                this.Controls.Clear();

                if (this.comboBoxDisplay != null)
                    this.comboBoxDisplay.DroppedDownChanged -= new EventHandler(HandleDroppedDownChanged);

                this.comboBoxDisplay = value;

                if (this.comboBoxDisplay != null)
                {
                    this.comboBoxDisplay.DroppedDownChanged += new EventHandler(HandleDroppedDownChanged);
                    this.comboBoxDisplay.Dock = DockStyle.Fill;
                    this.Controls.Add(this.comboBoxDisplay);
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(System.Drawing.Color), "Black")]
        [Description("The currently selected color.")]
        public Color Color
        {
            get
            {
                return this.ComboBoxDisplay.Color;
            }

            set
            {
                // Uses the Color struct's own equality, which also compares name and known-colour
                // state, so Color.Red and FromArgb(255, 0, 0) count as different and still trigger
                // the notification.
                if (this.ComboBoxDisplay.Color == value)
                    return;

                this.ComboBoxDisplay.Color = value;
                this.ComboBoxDisplay.Text = value.Name;
                this.NotifyDataGridViewOfValueChange();
            }
        }
        
        /// <summary>
        /// Empty hook called after Color changes; overriders see the new value already set.
        /// </summary>
        protected virtual void NotifyDataGridViewOfValueChange()
        { }


        private void HandleDroppedDownChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.ComboBoxDisplay.DroppedDown)
                    this.ShowDropDown();
                else
                    this.CloseDropDown();
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        public void ShowDropDown()
        {
            try
            {
                var ce = new CustomColorEditor();
                var currentColor = this.Color;
                object value = ce.EditValue(editorService, currentColor);
                // A null result or a cancelled dialog leaves Color and the stored list untouched.
                if ((value != null) && !this.editorService.Canceled)
                {
                    this.Color = (System.Drawing.Color) (value != null ? (Color)value : System.Drawing.Color.White);
                    List<System.Drawing.Color> colors = CustomColorEditor.GetCustomColors();

                    // Example: with stored colours A, B, C, D and the choice C found at index 2, A
                    // and B shift to 1 and 2 and C goes to 0. A colour not found keeps index Count
                    // - 1, so the last entry is dropped. White is never moved, but the list is
                    // still written back.
                    if (!CustomColorEditor.IsColorEqual(this.Color, System.Drawing.Color.White))
                    {
                        int index = colors.Count() - 1;
                        for (int i = 0; i < colors.Count() - 1; i++)
                        {
                            if(CustomColorEditor.IsColorEqual(colors[i], this.Color))
                            {
                                index = i;
                            }
                        }

                        for (int i = index; i > 0; i--)
                        {
                            colors[i] = colors[i - 1];
                        }
                        colors[0] = this.Color;
                    }
                    CustomColorEditor.UpdateCustomColorsToXml(colors);
                }
                // Clearing the flag after the dialog returns keeps the combo's dropped state in
                // step with the finished editor.
                this.ComboBoxDisplay.DroppedDown = false;
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }

        private void CloseDropDown()
        {
            try
            {
                this.editorService.CloseDropDown();
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
        }
    }
}
