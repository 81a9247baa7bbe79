/*
 * An immutable pair of an integer and a warning light colour, stored in warning grid cells. Its
 * CompareTo sorts by colour first and then by number.
 */
using System;

namespace tallaTra.DataGridView.Warning
{
    public class WarningValue : IComparable
    {
        private readonly WarningLightColor lightColor;
        private readonly int value;

        public WarningValue(int value, WarningLightColor lightColor)
        {
            this.value = value;
            this.lightColor = lightColor;
        }

        public WarningLightColor LightColor
        {
            get
            {
                return lightColor;
            }
        }

        public int Value
        {
            get
            {
                return value;
            }
        }

        public int CompareTo(object other)
        {
            WarningValue otherWarningValue = other as WarningValue;

            // Null or a non-WarningValue returns -1, so this instance sorts before it.
            if (otherWarningValue == null)
                return -1;

            // A higher colour sorts first. Only when the colours are equal does the number decide,
            // in ascending order: for the same colour, 3 comes before 7.
            if (lightColor < otherWarningValue.lightColor)
                return 1;

            if (lightColor > otherWarningValue.lightColor)
                return -1;

            if (value < otherWarningValue.value)
                return -1;

            return value > otherWarningValue.value ? 1 : 0;
        }
    }
}
