using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Finds a text encoding from its byte order mark, with a heuristic fallback for files that
    /// have none.
    /// </summary>
    public class EncodingDetector
    {
        protected static SortedList<int, PreambleInfo> _preambles;
        protected static int _maxPreambleLength;
        protected class PreambleInfo
        {
            protected Encoding _encoding;
            protected byte[] _preamble;
            public Encoding Encoding { get { return _encoding; } }
            public byte[] Preamble { get { return _preamble; } }

            public PreambleInfo(Encoding encoding, byte[] preamble)
            {
                _encoding = encoding;
                _preamble = preamble;
            }
        }
        /// <summary>
        /// Without a byte order mark, defaultEncoding decodes the whole file and no bytes are
        /// skipped. With one, the mark is cut off first, e.g. 3 bytes for a UTF-8 file.
        /// </summary>
        public static string ReadAllText(string filename, Encoding defaultEncoding, out Encoding usedEncoding)
        {
            var bytes = File.ReadAllBytes(filename);
            usedEncoding = DetectEncoding(bytes);
            // Must be taken before the default is substituted, or a default encoding's own
            // preamble would be cut from text that never had it.
            var preambleLength = usedEncoding == null ? 0 : usedEncoding.GetPreamble().Length;
            if (usedEncoding == null) usedEncoding = defaultEncoding;
            return usedEncoding.GetString(bytes, preambleLength, bytes.Length - preambleLength);
        }
        public static Encoding DetectEncoding(byte[] bytes)
        {
            // The preamble table is built on first use.
            if (_preambles == null) ScanEncodings();
            //Order by preamble length for the best match at first try
            foreach (var pi in _preambles.Values)
            {
                bool match = true;
                // Buffers shorter than a preamble skip that entry, so a 2-byte file can still
                // match a 2-byte mark.
                if (bytes.Length >= pi.Preamble.Length)
                {
                    for (int i = 0; i < pi.Preamble.Length; i++)
                        if (bytes[i] != pi.Preamble[i]) { match = false; break; }
                    if (match) return pi.Encoding;
                }
            }
            // Null means no known byte order mark; the caller chooses the fallback.
            return null;
        }
        public static Encoding DetectEncoding(string filename)
        {
            if (_preambles == null) ScanEncodings();
            //Order by preamble length for the best match at first try
            using (var fs = File.OpenRead(filename))
            {
                long length = fs.Length;
                // An empty file has no mark and returns null without a scan.
                if (length == 0) return null;

                // Only the first few bytes are needed, up to the longest known preamble.
                if (length > _maxPreambleLength) length = _maxPreambleLength;
                byte[] bytes = new byte[length];
                fs.Read(bytes, 0, (int)length);
                return DetectEncoding(bytes);
            }
        }
        protected static void ScanEncodings()
        {
            _preambles = new SortedList<int, PreambleInfo>();
            foreach (var ei in Encoding.GetEncodings())
            {
                var encoding = ei.GetEncoding();
                byte[] preamble = encoding.GetPreamble();
                if (preamble.Length == 0) continue;
                // The negated key sorts longest preambles first, and the code page keeps equal
                // lengths apart. UTF-32 LE (4 bytes, 12000) gives -4012000, ahead of UTF-8 (3
                // bytes, 65001) at -3065001. The longer mark must be tried first, because the
                // UTF-32 LE mark FF FE 00 00 begins with the UTF-16 LE mark FF FE.
                _preambles.Add(-(preamble.Length * 1000000 + encoding.CodePage), new PreambleInfo(encoding, preamble));
                if (preamble.Length > _maxPreambleLength) _maxPreambleLength = preamble.Length;
            }
        }

        /// <summary>
        /// Detects input file encoding by finding common patterns in byte sample
        /// </summary>
        /// <param name="SampleBytes">bytes of raw input file</param>
        /// <returns>detected encoding or null</returns>
        public static Encoding DetectUnicodeInByteSampleByHeuristics(byte[] SampleBytes)
        {
            long oddBinaryNullsInSample = 0;
            long evenBinaryNullsInSample = 0;
            long suspiciousUTF8SequenceCount = 0;
            long suspiciousUTF8BytesTotal = 0;
            long likelyUSASCIITextBytesCount = 0;
            long currentPos;
            int skipUTF8Bytes = 0;
            //I. Binary NULLs will be present for Unicode Text with 99.9% certainty with pure English text 
            //   with no special editor or control characters at ratios above 20% of whole text
            //II.If the text has national characters, we check if it makes sense as UTF8
            for (currentPos = 0; currentPos < SampleBytes.Length; currentPos++)
            {
                // In UTF-16 LE, ASCII text has its zero bytes at odd positions; in big-endian it
                // has them at even positions.
                if (SampleBytes[currentPos] == 0)
                {
                    if (currentPos % 2 == 0) { evenBinaryNullsInSample++; }
                    else { oddBinaryNullsInSample++; }
                }
                if (IsCommonUSASCIIByte(SampleBytes[currentPos])) likelyUSASCIITextBytesCount++;
                // Continuation bytes of a sequence already counted are skipped, so each sequence
                // counts once.
                if (skipUTF8Bytes == 0)
                {
                    int isSuspiciousUTF8SeqLength = DetectSuspiciousUTF8SequenceLength(SampleBytes, currentPos);
                    if (isSuspiciousUTF8SeqLength > 0)
                    {
                        suspiciousUTF8SequenceCount++;
                        suspiciousUTF8BytesTotal = suspiciousUTF8BytesTotal + isSuspiciousUTF8SeqLength;
                        skipUTF8Bytes = isSuspiciousUTF8SeqLength - 1;
                    }
                }
                else
                {
                    skipUTF8Bytes--;
                }
            }

            // Doubling gives each half's null share. E.g. 100 bytes with 35 odd-position nulls:
            // 70/100 = 0.70 > 0.60, and no even nulls, so little-endian Unicode.
            if (((evenBinaryNullsInSample * 2.0 / SampleBytes.Length) < 0.20) && ((oddBinaryNullsInSample * 2.0 / SampleBytes.Length) > 0.60))
            { return System.Text.Encoding.Unicode; }
            if (((oddBinaryNullsInSample * 2.0 / SampleBytes.Length) < 0.20) && ((evenBinaryNullsInSample * 2.0 / SampleBytes.Length) > 0.60))
            { return System.Text.Encoding.BigEndianUnicode; }

            //Some text files are ASCII because none of the UTF8 covered cases are present, so this is the first decision tree branch
            string strData = new string(Array.ConvertAll(SampleBytes, b => (char)b));
            // The pattern is anchored at both ends, so one NUL or other control character anywhere
            // fails the whole sample.
            Regex utf8Validator = new Regex(@"\A(" + "[\x09\x0A\x0D\x20-\x7E]" // ASCII
                  + @"|[\xC2-\xDF][\x80-\xBF]" // non-overlong 2-byte
                  + @"|\xE0[\xA0-\xBF][\x80-\xBF]" // excluding overlongs
                  + @"|[\xE1-\xEC\xEE\xEF][\x80-\xBF]{2}" // straight 3-byte
                  + @"|\xED[\x80-\x9F][\x80-\xBF]" // excluding surrogates
                  + @"|\xF0[\x90-\xBF][\x80-\xBF]{2}" // planes 1-3
                  + @"|[\xF1-\xF3][\x80-\xBF]{3}" // planes 4-15
                  + @"|\xF4[\x80-\x8F][\x80-\xBF]{2}" // plane 16
                  + @")*\z");
            if (utf8Validator.IsMatch(strData))
            {
                // Needs at least one suspicious sequence per 500000 bytes. E.g. one in 200000
                // bytes gives 2.5, which passes.
                if ((suspiciousUTF8SequenceCount * 500000.0 / SampleBytes.Length) >= 1.0)
                {
                    // ASCII-looking bytes must be at least 80% of the bytes outside counted
                    // sequences. E.g. 900 of 980 gives 0.92. The zero test avoids dividing by zero
                    // when the sample is all sequences.
                    if ((SampleBytes.Length - suspiciousUTF8BytesTotal) == 0 || (likelyUSASCIITextBytesCount * 1.0 / (SampleBytes.Length - suspiciousUTF8BytesTotal)) >= 0.8) { return System.Text.Encoding.UTF8; }
                }
            }

            return null;
        }

        /// <summary>
        /// True exactly for tab, LF, CR and 0x20 through 0x7E.
        /// </summary>
        private static bool IsCommonUSASCIIByte(byte testByte)
        {
            if (testByte == 0x0A || testByte == 0x0D || testByte == 0x09 || // new line, return, tab
                (testByte >= 0x20 && testByte <= 0x2F) || // space, punctuation #1
                (testByte >= 0x30 && testByte <= 0x39) || // numbers
                (testByte >= 0x3A && testByte <= 0x40) || // punctuation #2
                (testByte >= 0x41 && testByte <= 0x5A) || // caps
                (testByte >= 0x5B && testByte <= 0x60) || // punctuation #3
                (testByte >= 0x61 && testByte <= 0x7A) || // lowercase
                (testByte >= 0x7B && testByte <= 0x7E)) // punctuation #4
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detects suspicious (probable) UTF8 national characters. UNICODE needs national characters, so it is useful to 
        /// have a list of the common, probable characters that might be present in the text
        /// </summary>
        /// <param name="SampleBytes">byte array of the sample text file</param>
        /// <param name="currentPos">current byte postion in sample array</param>
        /// <returns>length of the probable UTF8 sequence, or 0</returns>
        private static int DetectSuspiciousUTF8SequenceLength(byte[] SampleBytes, long currentPos)
        {
            int skip = 0;

            if (((SampleBytes.Length > (currentPos + 1))) && SampleBytes[currentPos] == 0xC2)
            {
                if (SampleBytes[currentPos + 1] == 0x81 || SampleBytes[currentPos + 1] == 0x8d || SampleBytes[currentPos + 1] == 0x8f) skip = 2;
                // 0x90 & 0x9D are uncertain yen sign in utf8 twobyte codepage
                else if (SampleBytes[currentPos + 1] == 0x90 || SampleBytes[currentPos + 1] == 0x9d) skip = 2;
                //0xA0 and 0xBF- A must have for german, austrian, all slavic languages
                else if (SampleBytes[currentPos + 1] >= 0xA0 && SampleBytes[currentPos + 1] <= 0xBF) skip = 2;
            }
            else if ((SampleBytes.Length > (currentPos + 1)) && SampleBytes[currentPos] == 0xC3)
            { //since only printable chars count, C3 is practically always in a 2-byte sequence
                if (SampleBytes[currentPos + 1] >= 0x80 && SampleBytes[currentPos + 1] <= 0xBF) skip = 2;
            }
            else if ((SampleBytes.Length > (currentPos + 1)) && SampleBytes[currentPos] == 0xc5)
            { //could also have false positives but the following C4-C8 chars are common
                if (SampleBytes[currentPos + 1] == 0x92 || SampleBytes[currentPos + 1] == 0x93) skip = 2;
                if (SampleBytes[currentPos + 1] == 0xA0 || SampleBytes[currentPos + 1] == 0xA1) skip = 2;
                //Most of the rest of the range in c5 is unused                    
                if (SampleBytes[currentPos + 1] == 0xB8) skip = 2;
                if (SampleBytes[currentPos + 1] >= 0xBD && SampleBytes[currentPos + 1] <= 0xBE) skip = 2;
            }
            else if ((SampleBytes.Length > (currentPos + 1)) && SampleBytes[currentPos] == 0xc6)
            { //>0xc5 chars are generally higher accuracy because they are not as frequently common with US-ASCII
                if (SampleBytes[currentPos + 1] == 0x92) skip = 2;
            }
            else if ((SampleBytes.Length > (currentPos + 1)) && SampleBytes[currentPos] == 0xcb)
            {
                if (SampleBytes[currentPos + 1] == 0x86 || SampleBytes[currentPos + 1] == 0x9c) skip = 2;
                //Most of the rest of the range in c6 is rarely used
                //Most of the rest of the range in c7 & c8 is rarely used
            }
            //Popular Unicode 6-7 compliant editors are apparently inserting Byte order marks so this is a start
            //Popular symbolic chars for interchange
            else if ((SampleBytes.Length > (currentPos + 2)) && SampleBytes[currentPos] == 0xe2)
            {
                if (SampleBytes[currentPos + 1] == 0x80)
                {

                    if (SampleBytes[currentPos + 2] == 0x93 || SampleBytes[currentPos + 2] == 0x94) skip = 3;
                    if (SampleBytes[currentPos + 2] == 0x98 || SampleBytes[currentPos + 2] == 0x99 || SampleBytes[currentPos + 2] == 0x9a) skip = 3;
                    if (SampleBytes[currentPos + 2] == 0x9c || SampleBytes[currentPos + 2] == 0x9d || SampleBytes[currentPos + 2] == 0x9e) skip = 3;
                    if (SampleBytes[currentPos + 2] == 0xa0 || SampleBytes[currentPos + 2] == 0xa1 || SampleBytes[currentPos + 2] == 0xa2) skip = 3;
                    if (SampleBytes[currentPos + 2] == 0xa6) skip = 3; //VARIOUS ELLIPSES
                    if (SampleBytes[currentPos + 2] == 0xb0) skip = 3;
                    if (SampleBytes[currentPos + 2] == 0xb9 || SampleBytes[currentPos + 2] == 0xba) skip = 3;
                }
                else if (SampleBytes[currentPos + 1] == 0x82 && SampleBytes[currentPos + 2] == 0xac) skip = 3; //€ - Euro Sign
                else if (SampleBytes[currentPos + 1] == 0x84 && SampleBytes[currentPos + 2] == 0xa2) skip = 3; //Trade mark Sign (U+2122) ™
            }
            return skip;
        }
    }
}
