/*
 * Checks that EnumTranslate maps enum codes to display names and display names back to codes. It
 * also checks what comes back when the code, the enum type or the name is not known.
 */
using ELSAVIO.Common.Enums;
using Xunit;

namespace Common.Tests
{
    /// <summary>EnumTranslate: code to display name and back.</summary>
    public class EnumTranslateTests
    {
        [Fact]
        public void CodesAndNamesTranslateBothWays()
        {
            Assert.Equal("Hanning", EnumTranslate.Translate((long)WindowType.WIN_HANNING, typeof(WindowType)));
            // The lookup is by exact display name; the lowercase 'hanning' further down yields -1.
            Assert.Equal((long)WindowType.WIN_HANNING, EnumTranslate.Translate("Hanning", typeof(WindowType)));
            Assert.Equal("ODS-FRF", EnumTranslate.Translate((long)FunctionType.FTYPE_ODSFRF, typeof(FunctionType)));
            Assert.Equal((long)FunctionType.FTYPE_FRF, EnumTranslate.Translate("FRF", typeof(FunctionType)));
            Assert.Equal("Fast 16 bit", EnumTranslate.Translate((long)DataFormat.DATA_SIZE_16, typeof(DataFormat)));
            Assert.Equal("1/3", EnumTranslate.Translate((long)Octave.OCTAVE_3, typeof(Octave)));
        }

        [Fact]
        public void UnknownCodesTypesAndNamesFallBack()
        {
            // Unknown codes and types without a name table give "unknown", even for a valid code;
            // an unknown name gives -1.
            Assert.Equal("unknown", EnumTranslate.Translate(-12345L, typeof(WindowType)));
            Assert.Equal("unknown", EnumTranslate.Translate((long)FreqMode.LINEAR, typeof(string)));
            Assert.Equal(-1L, EnumTranslate.Translate("hanning", typeof(WindowType)));
        }
    }
}
