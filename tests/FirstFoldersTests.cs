/*
 * Checks four shared utilities against fixed inputs: the extended-range ComplexDouble, date
 * parsing of Chinese and English forms, the identity-number check digit, and escaping of low
 * characters for serialization.
 */
using System;
using Daldezo.ResumeParse.Common.FloatingArithmetic;
using Daldezo.ResumeParse.Common.Util;
using Garlavik.Common;
using Xunit;

namespace Resume.Tests
{
    public class FirstFoldersTests
    {
        [Fact]
        public void ComplexDoubleKeepsAProductThatADoubleRoundsToZero()
        {
            // Four hundred factors of 1e-3 give 1e-1200, far below the smallest positive double.
            // The plain product underflows to exactly zero. ComplexDouble must still compare above
            // zero and below 1e-300, and grow when multiplied by ten.
            double plain = 1;
            var complex = new ComplexDouble(1);
            for (int i = 0; i < 400; i++)
            {
                plain *= 1e-3;
                complex = complex * 1e-3;
            }
            Assert.Equal(0.0, plain);
            Assert.True(complex > new ComplexDouble(0));
            Assert.True(complex < new ComplexDouble(1e-300));
            Assert.True(complex * new ComplexDouble(10) > complex);
        }

        [Fact]
        public void DateTimeConverterReadsChineseAndEnglishDates()
        {
            Assert.Equal(new DateTime(2012, 3, 1), DateTimeConverter.ParseDate("2012年3月"));
            Assert.Equal(new DateTime(2006, 9, 1), DateTimeConverter.ParseDate("2006.09"));
            Assert.Equal(new DateTime(2009, 9, 1), DateTimeConverter.ParseDate("Sep 2009"));
            Assert.Equal(new DateTime(2049, 12, 31), DateTimeConverter.ParseDate("至今"));
        }

        [Fact]
        public void IdCardChecksTheCheckDigit()
        {
            Assert.True(IdCard.Validate("11010519491231002X"));
            Assert.False(IdCard.Validate("110105194912310021"));
        }

        [Fact]
        public void SerializationHelperEscapesLowCharactersAsFourHexDigits()
        {
            // The unit separator and the space become four-hex-digit escapes, while the tab is
            // left as it is.
            Assert.Equal("a\\u001fb\\u0020c\td", SerializationHelper.ReplaceLowOrderASCIICharacters("a\u001fb c\td"));
        }
    }
}
