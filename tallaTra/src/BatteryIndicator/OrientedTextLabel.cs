/*
 * Draws a label's text in one of three layouts: the whole string rotated, characters spread along
 * an arc, or characters spaced evenly round a circle, each running clockwise or counterclockwise
 * from a start angle. Every property setter stores its value and calls Invalidate, and OnPaint
 * rebuilds the drawing from those fields on each repaint. OnPaint does not call the base Label
 * painting, so the text appears only in the layouts drawn here.
 */
using System.Windows.Forms;
using System;
using System.Drawing;

namespace tallaTra.BatteryIndicator
{
    public class OrientedTextLabel : Label
    {
        double rotationAngle;
        string text;
        Orientation textOrientation;
        Direction textDirection;

                /// <summary>
                /// Starts unrotated in the whole-string layout at a default size of 105 by 12.
                /// </summary>
                public OrientedTextLabel()
        {
            
            this.rotationAngle = 0;
            this.textOrientation = Orientation.Rotate;
            this.Size = new Size(105, 12);

        }

        /// <summary>
        /// Measured in degrees; OnPaint converts it to radians with angle / 180 * π for Sin and
        /// Cos, and passes it unchanged to RotateTransform, which takes degrees.
        /// </summary>
        [System.ComponentModel.Description("Rotation Angle")]
        [System.ComponentModel.Category("Appearance")]
        public double RotationAngle
        {
            get
            {
                return rotationAngle;
            }
            set
            {
                rotationAngle = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Description("Kind of Text Orientation")]
        [System.ComponentModel.Category("Appearance")]
        public Orientation TextOrientation
        {
            get
            {
                return textOrientation;
            }
            set
            {
                textOrientation = value;
                this.Invalidate();
            }
        }

        

        [System.ComponentModel.Description("Direction of the Text")]
        [System.ComponentModel.Category("Appearance")]
        public Direction TextDirection
        {
            get
            {
                return textDirection;
            }
            set
            {
                textDirection = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Description("Display Text")]
        [System.ComponentModel.Category("Appearance")]
        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.None;
            Brush myBrush = new SolidBrush(this.ForeColor);

            // An empty Text reaches the arc and circle divisions by text.Length; with no text set
            // yet, text is null and nothing is painted.
            float textWidth = g.MeasureString(text, this.Font).Width;
            float textHeight = g.MeasureString(text, this.Font).Height;

            // R is 90% of half the smaller client side, leaving a margin; a 100 by 120 client
            // gives R = 100 * 0.9 / 2 = 45, and the arc and circle layouts place characters on a
            // circle of that radius centred at (R, R).
            float R = 0;
            if (this.ClientRectangle.Width < this.ClientRectangle.Height)
            {
                R = this.ClientRectangle.Width * 0.9f / 2;
            }
            else
            {
                R = this.ClientRectangle.Height * 0.9f / 2;
            }

            if (text == null)
            {
                return;
            }

            switch (textOrientation)
            {
                case Orientation.Arc:
                    {
                        // Angular step per character is twice the average character width divided
                        // by R; with textWidth 90, 10 characters and R 45 this is 2 * 90 / 45 / 10
                        // = 0.4 rad, about 23 degrees.
                        float radAngle = 2 * textWidth / R / text.Length;

                        if (textDirection == Direction.Clockwise)
                        {
                            for (int i = 0; i < text.Length; i++)
                            {
                                // Moves the origin to angle θ = radAngle * i plus the start angle
                                // on the circle centred at (R, R); θ = 0 is the left point and
                                // subtracting the sine puts θ = 90° at the top, so characters
                                // advance clockwise on screen.
                                g.TranslateTransform((float)(R * (1 - Math.Cos(radAngle * i + rotationAngle / 180 * Math.PI))), (float)(R * (1 - Math.Sin(radAngle * i + rotationAngle / 180 * Math.PI))));
                                // Turns each glyph along the circle: -90 degrees plus the start
                                // angle plus this character's step converted to degrees (180 *
                                // radAngle * i / π).
                                g.RotateTransform(-90 + (float)rotationAngle + 180f * radAngle * i / (float)Math.PI);
                                g.DrawString(text[i].ToString(), this.Font, myBrush, 0, 0);
                                // Clears the matrix so the next character's translate and rotate
                                // start from the identity instead of stacking on this one.
                                g.ResetTransform();
                            }
                        }
                        else
                        {
                            for (int i = 0; i < text.Length; i++)
                            {
                                // Mirror of the clockwise loop: adding the sine puts θ = 90° at
                                // the bottom and the glyph rotation is negated, so characters run
                                // counterclockwise.
                                g.TranslateTransform((float)(R * (1 - Math.Cos(radAngle * i + rotationAngle / 180 * Math.PI))), (float)(R * (1 + Math.Sin(radAngle * i + rotationAngle / 180 * Math.PI))));
                                g.RotateTransform(-90 - (float)rotationAngle - 180f * radAngle * i / (float)Math.PI);
                                g.DrawString(text[i].ToString(), this.Font, myBrush, 0, 0);
                                g.ResetTransform();
                            }
                        }
                    } break;
                case Orientation.Circle:
                    {
                        if (textDirection == Direction.Clockwise)
                        {
                            for (int i = 0; i < text.Length; i++)
                            {
                                // Spaces characters evenly round the full circle, 2π / text.Length
                                // radians apart, whatever the measured width; 8 characters sit 45
                                // degrees apart.
                                g.TranslateTransform((float)(R * (1 - Math.Cos(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))), (float)(R * (1 - Math.Sin(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))));
                                g.RotateTransform(-90 + (float)rotationAngle + 360 / text.Length * i);
                                g.DrawString(text[i].ToString(), this.Font, myBrush, 0, 0);
                                g.ResetTransform();
                            }
                        }
                        else
                        {
                            for (int i = 0; i < text.Length; i++)
                            {
                                // Counterclockwise counterpart, flipping the sine and the rotation
                                // sign as in the arc layout.
                                g.TranslateTransform((float)(R * (1 - Math.Cos(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))), (float)(R * (1 + Math.Sin(2 * Math.PI / text.Length * i + rotationAngle / 180 * Math.PI))));
                                g.RotateTransform(-90 - (float)rotationAngle - 360 / text.Length * i);
                                g.DrawString(text[i].ToString(), this.Font, myBrush, 0, 0);
                                g.ResetTransform();
                            }
                        }
                    } break;
                case Orientation.Rotate:
                    {
                        double rad = rotationAngle / 180 * Math.PI;
                        // Offsets the origin so the rotated text box is centred: at 0 degrees this
                        // is ((Width - textWidth) / 2, (Height - textHeight) / 2); at 90 degrees
                        // it is ((Width + textHeight) / 2, (Height - textWidth) / 2), because the
                        // box then runs downward and extends left of the origin.
                        g.TranslateTransform((float)((this.ClientRectangle.Width + (float)(textHeight * Math.Sin(rad)) - (float)(textWidth * Math.Cos(rad))) / 2), (float)((this.ClientRectangle.Height - (float)(textHeight * Math.Cos(rad)) - (float)(textWidth * Math.Sin(rad))) / 2));
                        g.RotateTransform((float)rotationAngle);
                        g.DrawString(text, this.Font, myBrush, 0, 0);
                        g.ResetTransform();
                    } break;
                // Any other Orientation value draws nothing.
                default:
                    break;
            }
            



        }
    }

    
}
