using System;
using System.Collections;
using System.Text;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
    public enum DisplayAlignment { Left, Right }
    public enum DisplayTypes { Hex, Binary, Decimal, String, Invalid }
    public enum DisplayLocations { none, overview, detail, both }

    
    /// <summary>
    ///
    /// Utility functions and constants that are shared between all CPU types
    ///
    /// </summary>
    ///
    public class GlobalFunctions
    {
        #region Constructor

        static GlobalFunctions()
        {
            ByteToBinaryByteArray = new byte[256][];
            HexCharToBinaryByteArray = new byte[103][]; // space for all characters, though only 0-9,A-F,a-f are used
            HexCharToBinaryString = new string[103];
            // create binary byte arrays for all values of byte
            for (int i = 0; i < 256; i++)
            {
                int workingValue = i;
                ByteToBinaryByteArray[i] = new byte[8];
                for (int j = 0; j < 8; j++)
                {
                    ByteToBinaryByteArray[i][7 - j] = (byte)(workingValue & 1);
                    workingValue = workingValue >> 1;
                }
            }

            HexCharToBinaryByteArray[48] = new byte[]{ 0, 0, 0, 0 };  // '0'
            HexCharToBinaryByteArray[49] = new byte[]{ 0, 0, 0, 1 };
            HexCharToBinaryByteArray[50] = new byte[]{ 0, 0, 1, 0 };
            HexCharToBinaryByteArray[51] = new byte[]{ 0, 0, 1, 1 };
            HexCharToBinaryByteArray[52] = new byte[]{ 0, 1, 0, 0 };
            HexCharToBinaryByteArray[53] = new byte[]{ 0, 1, 0, 1 };
            HexCharToBinaryByteArray[54] = new byte[]{ 0, 1, 1, 0 };
            HexCharToBinaryByteArray[55] = new byte[]{ 0, 1, 1, 1 };
            HexCharToBinaryByteArray[56] = new byte[]{ 1, 0, 0, 0 };
            HexCharToBinaryByteArray[57] = new byte[]{ 1, 0, 0, 1 };
            HexCharToBinaryByteArray[65] = new byte[]{ 1, 0, 1, 0 };  // 'A'
            HexCharToBinaryByteArray[66] = new byte[]{ 1, 0, 1, 1 };
            HexCharToBinaryByteArray[67] = new byte[]{ 1, 1, 0, 0 };
            HexCharToBinaryByteArray[68] = new byte[]{ 1, 1, 0, 1 };
            HexCharToBinaryByteArray[69] = new byte[]{ 1, 1, 1, 0 };
            HexCharToBinaryByteArray[70] = new byte[]{ 1, 1, 1, 1 };
            HexCharToBinaryByteArray[97] = new byte[]{ 1, 0, 1, 0 };  // 'a'
            HexCharToBinaryByteArray[98] = new byte[]{ 1, 0, 1, 1 };
            HexCharToBinaryByteArray[99] = new byte[]{ 1, 1, 0, 0 };
            HexCharToBinaryByteArray[100] = new byte[]{ 1, 1, 0, 1 };
            HexCharToBinaryByteArray[101] = new byte[]{ 1, 1, 1, 0 };
            HexCharToBinaryByteArray[102] = new byte[]{ 1, 1, 1, 1 };

            HexCharToBinaryString[48] = "0000";  // '0'
            HexCharToBinaryString[49] = "0001";
            HexCharToBinaryString[50] = "0010";
            HexCharToBinaryString[51] = "0011";
            HexCharToBinaryString[52] = "0100";
            HexCharToBinaryString[53] = "0101";
            HexCharToBinaryString[54] = "0110";
            HexCharToBinaryString[55] = "0111";
            HexCharToBinaryString[56] = "1000";
            HexCharToBinaryString[57] = "1001";
            HexCharToBinaryString[65] = "1010";  // 'A'
            HexCharToBinaryString[66] = "1011";
            HexCharToBinaryString[67] = "1100";
            HexCharToBinaryString[68] = "1101";
            HexCharToBinaryString[69] = "1110";
            HexCharToBinaryString[70] = "1111";
            HexCharToBinaryString[97] = "1010";  // 'a'
            HexCharToBinaryString[98] = "1011";
            HexCharToBinaryString[99] = "1100";
            HexCharToBinaryString[100] = "1101";
            HexCharToBinaryString[101] = "1110";
            HexCharToBinaryString[102] = "1111";

            ByteToHexString = new string[256];
            ByteToHexString[0] = "00";
            ByteToHexString[1] = "01";
            ByteToHexString[2] = "02";
            ByteToHexString[3] = "03";
            ByteToHexString[4] = "04";
            ByteToHexString[5] = "05";
            ByteToHexString[6] = "06";
            ByteToHexString[7] = "07";
            ByteToHexString[8] = "08";
            ByteToHexString[9] = "09";
            ByteToHexString[10] = "0A";
            ByteToHexString[11] = "0B";
            ByteToHexString[12] = "0C";
            ByteToHexString[13] = "0D";
            ByteToHexString[14] = "0E";
            ByteToHexString[15] = "0F";
            ByteToHexString[16] = "10";
            ByteToHexString[17] = "11";
            ByteToHexString[18] = "12";
            ByteToHexString[19] = "13";
            ByteToHexString[20] = "14";
            ByteToHexString[21] = "15";
            ByteToHexString[22] = "16";
            ByteToHexString[23] = "17";
            ByteToHexString[24] = "18";
            ByteToHexString[25] = "19";
            ByteToHexString[26] = "1A";
            ByteToHexString[27] = "1B";
            ByteToHexString[28] = "1C";
            ByteToHexString[29] = "1D";
            ByteToHexString[30] = "1E";
            ByteToHexString[31] = "1F";
            ByteToHexString[32] = "20";
            ByteToHexString[33] = "21";
            ByteToHexString[34] = "22";
            ByteToHexString[35] = "23";
            ByteToHexString[36] = "24";
            ByteToHexString[37] = "25";
            ByteToHexString[38] = "26";
            ByteToHexString[39] = "27";
            ByteToHexString[40] = "28";
            ByteToHexString[41] = "29";
            ByteToHexString[42] = "2A";
            ByteToHexString[43] = "2B";
            ByteToHexString[44] = "2C";
            ByteToHexString[45] = "2D";
            ByteToHexString[46] = "2E";
            ByteToHexString[47] = "2F";
            ByteToHexString[48] = "30";
            ByteToHexString[49] = "31";
            ByteToHexString[50] = "32";
            ByteToHexString[51] = "33";
            ByteToHexString[52] = "34";
            ByteToHexString[53] = "35";
            ByteToHexString[54] = "36";
            ByteToHexString[55] = "37";
            ByteToHexString[56] = "38";
            ByteToHexString[57] = "39";
            ByteToHexString[58] = "3A";
            ByteToHexString[59] = "3B";
            ByteToHexString[60] = "3C";
            ByteToHexString[61] = "3D";
            ByteToHexString[62] = "3E";
            ByteToHexString[63] = "3F";
            ByteToHexString[64] = "40";
            ByteToHexString[65] = "41";
            ByteToHexString[66] = "42";
            ByteToHexString[67] = "43";
            ByteToHexString[68] = "44";
            ByteToHexString[69] = "45";
            ByteToHexString[70] = "46";
            ByteToHexString[71] = "47";
            ByteToHexString[72] = "48";
            ByteToHexString[73] = "49";
            ByteToHexString[74] = "4A";
            ByteToHexString[75] = "4B";
            ByteToHexString[76] = "4C";
            ByteToHexString[77] = "4D";
            ByteToHexString[78] = "4E";
            ByteToHexString[79] = "4F";
            ByteToHexString[80] = "50";
            ByteToHexString[81] = "51";
            ByteToHexString[82] = "52";
            ByteToHexString[83] = "53";
            ByteToHexString[84] = "54";
            ByteToHexString[85] = "55";
            ByteToHexString[86] = "56";
            ByteToHexString[87] = "57";
            ByteToHexString[88] = "58";
            ByteToHexString[89] = "59";
            ByteToHexString[90] = "5A";
            ByteToHexString[91] = "5B";
            ByteToHexString[92] = "5C";
            ByteToHexString[93] = "5D";
            ByteToHexString[94] = "5E";
            ByteToHexString[95] = "5F";
            ByteToHexString[96] = "60";
            ByteToHexString[97] = "61";
            ByteToHexString[98] = "62";
            ByteToHexString[99] = "63";
            ByteToHexString[100] = "64";
            ByteToHexString[101] = "65";
            ByteToHexString[102] = "66";
            ByteToHexString[103] = "67";
            ByteToHexString[104] = "68";
            ByteToHexString[105] = "69";
            ByteToHexString[106] = "6A";
            ByteToHexString[107] = "6B";
            ByteToHexString[108] = "6C";
            ByteToHexString[109] = "6D";
            ByteToHexString[110] = "6E";
            ByteToHexString[111] = "6F";
            ByteToHexString[112] = "70";
            ByteToHexString[113] = "71";
            ByteToHexString[114] = "72";
            ByteToHexString[115] = "73";
            ByteToHexString[116] = "74";
            ByteToHexString[117] = "75";
            ByteToHexString[118] = "76";
            ByteToHexString[119] = "77";
            ByteToHexString[120] = "78";
            ByteToHexString[121] = "79";
            ByteToHexString[122] = "7A";
            ByteToHexString[123] = "7B";
            ByteToHexString[124] = "7C";
            ByteToHexString[125] = "7D";
            ByteToHexString[126] = "7E";
            ByteToHexString[127] = "7F";
            ByteToHexString[128] = "80";
            ByteToHexString[129] = "81";
            ByteToHexString[130] = "82";
            ByteToHexString[131] = "83";
            ByteToHexString[132] = "84";
            ByteToHexString[133] = "85";
            ByteToHexString[134] = "86";
            ByteToHexString[135] = "87";
            ByteToHexString[136] = "88";
            ByteToHexString[137] = "89";
            ByteToHexString[138] = "8A";
            ByteToHexString[139] = "8B";
            ByteToHexString[140] = "8C";
            ByteToHexString[141] = "8D";
            ByteToHexString[142] = "8E";
            ByteToHexString[143] = "8F";
            ByteToHexString[144] = "90";
            ByteToHexString[145] = "91";
            ByteToHexString[146] = "92";
            ByteToHexString[147] = "93";
            ByteToHexString[148] = "94";
            ByteToHexString[149] = "95";
            ByteToHexString[150] = "96";
            ByteToHexString[151] = "97";
            ByteToHexString[152] = "98";
            ByteToHexString[153] = "99";
            ByteToHexString[154] = "9A";
            ByteToHexString[155] = "9B";
            ByteToHexString[156] = "9C";
            ByteToHexString[157] = "9D";
            ByteToHexString[158] = "9E";
            ByteToHexString[159] = "9F";
            ByteToHexString[160] = "A0";
            ByteToHexString[161] = "A1";
            ByteToHexString[162] = "A2";
            ByteToHexString[163] = "A3";
            ByteToHexString[164] = "A4";
            ByteToHexString[165] = "A5";
            ByteToHexString[166] = "A6";
            ByteToHexString[167] = "A7";
            ByteToHexString[168] = "A8";
            ByteToHexString[169] = "A9";
            ByteToHexString[170] = "AA";
            ByteToHexString[171] = "AB";
            ByteToHexString[172] = "AC";
            ByteToHexString[173] = "AD";
            ByteToHexString[174] = "AE";
            ByteToHexString[175] = "AF";
            ByteToHexString[176] = "B0";
            ByteToHexString[177] = "B1";
            ByteToHexString[178] = "B2";
            ByteToHexString[179] = "B3";
            ByteToHexString[180] = "B4";
            ByteToHexString[181] = "B5";
            ByteToHexString[182] = "B6";
            ByteToHexString[183] = "B7";
            ByteToHexString[184] = "B8";
            ByteToHexString[185] = "B9";
            ByteToHexString[186] = "BA";
            ByteToHexString[187] = "BB";
            ByteToHexString[188] = "BC";
            ByteToHexString[189] = "BD";
            ByteToHexString[190] = "BE";
            ByteToHexString[191] = "BF";
            ByteToHexString[192] = "C0";
            ByteToHexString[193] = "C1";
            ByteToHexString[194] = "C2";
            ByteToHexString[195] = "C3";
            ByteToHexString[196] = "C4";
            ByteToHexString[197] = "C5";
            ByteToHexString[198] = "C6";
            ByteToHexString[199] = "C7";
            ByteToHexString[200] = "C8";
            ByteToHexString[201] = "C9";
            ByteToHexString[202] = "CA";
            ByteToHexString[203] = "CB";
            ByteToHexString[204] = "CC";
            ByteToHexString[205] = "CD";
            ByteToHexString[206] = "CE";
            ByteToHexString[207] = "CF";
            ByteToHexString[208] = "D0";
            ByteToHexString[209] = "D1";
            ByteToHexString[210] = "D2";
            ByteToHexString[211] = "D3";
            ByteToHexString[212] = "D4";
            ByteToHexString[213] = "D5";
            ByteToHexString[214] = "D6";
            ByteToHexString[215] = "D7";
            ByteToHexString[216] = "D8";
            ByteToHexString[217] = "D9";
            ByteToHexString[218] = "DA";
            ByteToHexString[219] = "DB";
            ByteToHexString[220] = "DC";
            ByteToHexString[221] = "DD";
            ByteToHexString[222] = "DE";
            ByteToHexString[223] = "DF";
            ByteToHexString[224] = "E0";
            ByteToHexString[225] = "E1";
            ByteToHexString[226] = "E2";
            ByteToHexString[227] = "E3";
            ByteToHexString[228] = "E4";
            ByteToHexString[229] = "E5";
            ByteToHexString[230] = "E6";
            ByteToHexString[231] = "E7";
            ByteToHexString[232] = "E8";
            ByteToHexString[233] = "E9";
            ByteToHexString[234] = "EA";
            ByteToHexString[235] = "EB";
            ByteToHexString[236] = "EC";
            ByteToHexString[237] = "ED";
            ByteToHexString[238] = "EE";
            ByteToHexString[239] = "EF";
            ByteToHexString[240] = "F0";
            ByteToHexString[241] = "F1";
            ByteToHexString[242] = "F2";
            ByteToHexString[243] = "F3";
            ByteToHexString[244] = "F4";
            ByteToHexString[245] = "F5";
            ByteToHexString[246] = "F6";
            ByteToHexString[247] = "F7";
            ByteToHexString[248] = "F8";
            ByteToHexString[249] = "F9";
            ByteToHexString[250] = "FA";
            ByteToHexString[251] = "FB";
            ByteToHexString[252] = "FC";
            ByteToHexString[253] = "FD";
            ByteToHexString[254] = "FE";
            ByteToHexString[255] = "FF";

            HexDigitToBinaryByteArray = new byte[16][];
            HexDigitToBinaryByteArray[0] = new byte[]{ 0, 0, 0, 0 };
            HexDigitToBinaryByteArray[1] = new byte[]{ 0, 0, 0, 1 };
            HexDigitToBinaryByteArray[2] = new byte[]{ 0, 0, 1, 0 };
            HexDigitToBinaryByteArray[3] = new byte[]{ 0, 0, 1, 1 };
            HexDigitToBinaryByteArray[4] = new byte[]{ 0, 1, 0, 0 };
            HexDigitToBinaryByteArray[5] = new byte[]{ 0, 1, 0, 1 };
            HexDigitToBinaryByteArray[6] = new byte[]{ 0, 1, 1, 0 };
            HexDigitToBinaryByteArray[7] = new byte[]{ 0, 1, 1, 1 };
            HexDigitToBinaryByteArray[8] = new byte[]{ 1, 0, 0, 0 };
            HexDigitToBinaryByteArray[9] = new byte[]{ 1, 0, 0, 1 };
            HexDigitToBinaryByteArray[10] = new byte[]{ 1, 0, 1, 0 };
            HexDigitToBinaryByteArray[11] = new byte[]{ 1, 0, 1, 1 };
            HexDigitToBinaryByteArray[12] = new byte[]{ 1, 1, 0, 0 };
            HexDigitToBinaryByteArray[13] = new byte[]{ 1, 1, 0, 1 };
            HexDigitToBinaryByteArray[14] = new byte[]{ 1, 1, 1, 0 };
            HexDigitToBinaryByteArray[15] = new byte[]{ 1, 1, 1, 1 };

            HexDigitToBinaryString = new string[16];
            HexDigitToBinaryString[0] = "0000";
            HexDigitToBinaryString[1] = "0001";
            HexDigitToBinaryString[2] = "0010";
            HexDigitToBinaryString[3] = "0011";
            HexDigitToBinaryString[4] = "0100";
            HexDigitToBinaryString[5] = "0101";
            HexDigitToBinaryString[6] = "0110";
            HexDigitToBinaryString[7] = "0111";
            HexDigitToBinaryString[8] = "1000";
            HexDigitToBinaryString[9] = "1001";
            HexDigitToBinaryString[10] = "1010";
            HexDigitToBinaryString[11] = "1011";
            HexDigitToBinaryString[12] = "1100";
            HexDigitToBinaryString[13] = "1101";
            HexDigitToBinaryString[14] = "1110";
            HexDigitToBinaryString[15] = "1111";
        }

        #endregion Constructor

        #region Constants
        public const char MASK_CHAR_NORMAL = 'X';
        public const char MASK_CHAR_DYNAMIC = 'Y';
        public const char MASK_CHAR_UNKNOWN = '$'; // This character could also be a dynamic or normal mask char
        public const int MAX_ELEMENT_LENGTH_FOR_SHORT_DISPLAY = 64; // longer fields cannot be shown as Decimal
        #endregion Constants

        #region Conversions to Stings
        //
        // StringFromField - The below lines of code convert the field given
        //    to a string that will be output to the user of the help file.  No validation
        //    is required.
        //
        public static string StringFromField (byte[] field, double length, byte[] mask, DisplayTypes displayType)
        {
            string valueString;  // the byte[] of the field is converted into this string and returned
            length = Math.Min(length, field.Length * 8);
            try
            {
                StringBuilder b = new StringBuilder();
                switch (displayType)
                {
                    case DisplayTypes.String:
                        b.Append(System.Text.Encoding.ASCII.GetString(field));
                        break;
                    case DisplayTypes.Hex:
                        if( length < 1)
                            return "";

                        int index;
                        int lengthBytes = (int)Math.Ceiling(length / 8);
                        for( index = 0; index < lengthBytes; index++ )
                        {
                            b.Append(ByteToHexString[field[index]] + " ");
                        }
                        if( (length % 8) < 5 && (length % 8) > 0 )  // >=5 bits, occupies a new byte, don't need to remove the leading 0
                        {
                            b = b.Remove(0, 1);  // the leading hex value isn't a full byte, remove the extra leading blank space char
                        }
                        break;
                    case DisplayTypes.Decimal:
                        if( length < 1)
                            return "";

                        if (length <= 64)
                            return ToUlong(field).ToString();
                        else
                            return "Invalid";
                    case DisplayTypes.Binary:
                        if( length < 1)
                            return "";

                        int bytes = (int)Math.Ceiling(length / 8);
                        int firstBit = (8 - ((int)length % 8)) %  8;
                        for (int i = 0; i < length; ++i)
                        {
                            if ((field[(i+firstBit) / 8] >> (((int)length - i - 1) % 8) & 1) == 1)
                                b.Append("1");
                            else
                                b.Append("0");

                            if ((length - i)%8 == 1)
                                b.Append(" ");
                        }
                    break;
                }
                valueString = b.ToString().Trim();
            }
            catch (IndexOutOfRangeException) // length too long for field (some type of syntax error -- not a commit-able file)
            {
                return "";
            }
            return valueString;
        }


        //
        // KnownValueToString - Uses the below methods to convert
        //    KnownValues to strings.
        public static string KnownValueToString(FieldInformation.KnownValueType knownValue, DisplayTypes displayType)
        {
            //	String to be returned.
            string returnString = "";

            //	Switch to determine which type to convert this KnownValue to.
            switch (displayType)
            {
                case DisplayTypes.Binary:
                    returnString = KnownValueToBitString(knownValue);
                    break;

                case DisplayTypes.Hex:
                    returnString = KnownValueToHexString(knownValue);
                    break;

                case DisplayTypes.Decimal:
                    returnString = KnownValueToDecString(knownValue);
                    break;

                default:
                    returnString = "";
                    break;
            }
            return returnString;
        }


        //
        // KnownValueToBitString - Used by KnownValueToString to convert the KnownValue
        //    into a binary string.
        public static string KnownValueToBitString(FieldInformation.KnownValueType knownValue)
        {
            string returnStr = "";
            string str;
            short shortVal;

            if (knownValue.Number is byte[])  // the number field is stored in a byte[], each byte is represented separately in the string
            {
                foreach (byte b in (byte[])knownValue.Number)
                {
                    shortVal = Convert.ToInt16(b);
                    str = Convert.ToString(shortVal, 2);  // because b is a byte, it maxes out at 8 bits in its output
                    while (str.Length < 8)  // so, need to add 0's to fill out the representation
                        str = "0" + str;
                    returnStr += str;
                }
            }
            else  // number is stored in single string
            {
                long val;
                val = Convert.ToInt64(knownValue.Number);
                returnStr = Convert.ToString(val, 2);
            }

            // Adjust the leading 0's based on the KnownValue length
            while (returnStr.Length < knownValue.Length)
                returnStr = "0" + returnStr;

            return returnStr;
        }


        //
        // KnownValueToHexString - Used by KnownValueToString to convert the KnownValue
        //    into a hexadecimal string.
        public static string KnownValueToHexString(FieldInformation.KnownValueType knownValue)
        {
            string returnStr = "";
            string str;
            short shortVal;

            if (knownValue.Number is byte[])  // the number field is stored in a byte[], each byte is represented separately in the string
            {
                foreach (byte b in (byte[])knownValue.Number)
                {
                    shortVal = Convert.ToInt16(b);
                    str = Convert.ToString(shortVal, 16);  // because b is a byte, it maxes out at 8 bits in its output
                    while (str.Length < 2)  // each hex digit = 4 bits, thus need 2 chars for 8 bits
                        str = "0" + str;
                    returnStr += str;
                }
            }
            else  // number is stored in single string
            {
                long val;
                val = Convert.ToInt64(knownValue.Number);
                returnStr = Convert.ToString(val, 16);
            }

            while (returnStr.Length < Math.Ceiling((double) knownValue.Length / 4d))
                returnStr = "0" + returnStr;
            return returnStr;
        }


        //
        // KnownValueToDecString - Used by KnownValueToString to convert the KnownValue
        //    into a string.
        //
        public static string KnownValueToDecString(FieldInformation.KnownValueType knownValue)
        {
            string returnStr = "";

            if (knownValue.Number is byte[])
                return KnownValueToHexString(knownValue);
            else
            {
                long val;
                val = Convert.ToInt64(knownValue.Number);
                returnStr = Convert.ToString(val, 10);
            }
            return returnStr;
        }
        #endregion Conversions to Stings

        #region Conversions to BitArrays
        //
        // KnownValueToBitArray - Used by CpuFileAccess to convert the value of a KnownValue into a BitArray (in accordance
        //   with the number of bits represented by the KnownValue length) so that it can be compared to the values of fields.
        public static byte[] KnownValueToBitArray(FieldInformation.KnownValueType knownValue)
        {
            long bitLength = knownValue.Length;
                long val;           // only used if knownValue.Number is not a byte[]
                byte[] returnBits = new byte[bitLength];
                int returnIndex = 0;     // index for returnBits (incremented with each bit of knownValue.Number that's appended)

                if (knownValue.Number is byte[])
                {
                    // number is in byte[] -- convert each byte into 8 bits and append to returned byte[]

                    returnIndex = (int)Math.Min(0, bitLength - ((byte[])knownValue.Number).Length * 8L);  // skip leading bits beyond bitLength
                    foreach (byte b in (byte[])knownValue.Number)
                    {
                        val = Convert.ToInt64(b);
                        for( int i = 0; i < 8; i++ )
                        {
                            if (returnIndex >= 0)
                                returnBits[returnIndex] = (byte)(((val & (0x80 >> i)) == 0) ? 0 : 1);
                            returnIndex++;
                        }
                    }
                }
                else  // number is stored in a single value (long)
                {
                    val = Convert.ToInt64(knownValue.Number);
                    returnBits = _longToBitArray(val, bitLength);
                }
            return returnBits;
        }

        //
        // BinStringToBitArray - Converts the binary-formatted string to a byte[] containing each number in its own byte.
        //   Has to be capable of handling numbers that are larger than a signed long.
        //
        public static byte[] BinStringToBitArray(string val, long length)
        {
            byte[] retVal = new byte[length];

            if (!ValueIsBin(val)) // make sure the string only contains characters 0 and 1 -- throws exception if not
                throw new ArgumentException( "Number contains invalid number characters, cannot be converted!");

            if (length <= 64) // length is short enough it'll fit in a long, okay to use the Convert function (which can't handle large numbers)
            {
                long l = Convert.ToInt64(val, 2);
                retVal = _longToBitArray(l, length);
            }
            else  // large number -- have to do this the hard way
            {
                // work through the string, assigning the appropriate value to each return byte
                string workString = String.Copy(val);
                int arrayIterator = retVal.Length - 1;
                for (int i = workString.Length - 1; i >= 0; i--)
                {
                    try { retVal[arrayIterator--] = (byte)((workString[i] == '1') ? 1 : 0); }
                    catch (Exception) { break; } // index out of range, just stop (shouldn't ever happen)
                }
            }
            return retVal;
        }

        //
        // _longToBitArray - Private helper function that does the work of converting a number (that's < 64 bits long so can be handled as a signed long) into
        //    a byte[] representation.
        //
        static private byte[] _longToBitArray(long val, long length)
        {
            byte[] retVal = new byte[length];
            byte b;
            int index;
            for (index = 0; index < length; index++)
            {
                b = (byte)(((val & (0x01L << index)) == 0) ? 0 : 1);
                retVal[length - 1 - index] = b;
            }
            return retVal;
        }

        public static bool[] BinStringToMaskArray(string val, char maskChar, ushort length)
        {
            //  if the bin string contains any maskChar, convert to bool[] chars in the location are flase, everything else in bool[] is true

            bool[] retVal = new bool[length];
            int index;
            for (index = 0; index < retVal.Length; index++)  // initialize all bits in retVal to false
                retVal[index] = false;

            string workingVal = String.Copy(val);
            workingVal = workingVal.ToUpper();
            if (workingVal.IndexOf(maskChar) == -1)
                return retVal;  // no maskChars, bool[] left as _everything_ masked out

            workingVal = workingVal.Replace(MASK_CHAR_NORMAL, '0');  // replace with number
            workingVal = workingVal.Replace(MASK_CHAR_DYNAMIC, '0');  // replace with number
            workingVal = workingVal.Replace(MASK_CHAR_UNKNOWN, '0');  // replace with number
            if (!ValueIsBin(workingVal)) // make sure the string only contains characters 0 and 1 -- throws exception if not
                throw new ArgumentException("\"" + workingVal + "\" contains invalid number characters, cannot be converted!");

            workingVal = String.Copy(val);
            workingVal = workingVal.ToUpper();

            int arrayIterator = retVal.Length - 1;
            for (int i = workingVal.Length - 1; i >= 0; i--)
            {
                if (workingVal[i] == maskChar)
                {
                    if (arrayIterator >= 0)  // don't want to access outside array bounds
                    {
                        retVal[arrayIterator] = true;
                        arrayIterator--;
                    }
                }
                else  // not a mask char, skip this one
                    arrayIterator--;
            }
            return retVal;
        }

        public static bool[] HexStringToMaskArray(string val, char maskChar, ushort length)
        {
            //  if the hex string contains any maskChar, convert to bool[] chars in the location are flase, everything else in bool[] is true

            bool[] retVal = new bool[length];
            int index;
            for (index = 0; index < retVal.Length; index++)  // initialize all bits in retVal to false
                retVal[index] = false;

            string workingVal = String.Copy(val);
            workingVal = workingVal.ToUpper();
            if (workingVal.IndexOf(maskChar) == -1)
                return retVal;  // no maskChars, bool[] left as _everything_ masked out

            workingVal = workingVal.Replace(MASK_CHAR_NORMAL, '0');  // replace with number
            workingVal = workingVal.Replace(MASK_CHAR_DYNAMIC, '0');  // replace with number
            workingVal = workingVal.Replace(MASK_CHAR_UNKNOWN, '0');  // replace with number
            if (!ValueIsHex(workingVal)) // make sure the string only contains hex characters -- throws exception if not
                throw new ArgumentException("\"" + workingVal + "\" contains invalid number characters, cannot be converted!");

            workingVal = String.Copy(val);
            workingVal = workingVal.ToUpper();

            int arrayIterator = retVal.Length - 1;
            for (int i = workingVal.Length - 1; i >= 0; i--)
            {
                if (workingVal[i] == maskChar)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (arrayIterator >= 0)  // don't want to access outside array bounds
                        {
                            retVal[arrayIterator] = true;
                            arrayIterator--;
                        }
                    }
                }
                else  // not a mask char, skip this one
                    arrayIterator -= 4;
            }
            return retVal;
        }

        private static bool _validNumberString(string val)
        {
            bool retVal = true;
            string copyOfVal = String.Copy(val);
            if (copyOfVal.EndsWith("b"))  // binary notation
            {
                copyOfVal = copyOfVal.Substring(0, copyOfVal.Length - 1);
                copyOfVal = copyOfVal.ToUpper();
                char[] chars = copyOfVal.ToCharArray();
                foreach (char c in chars)
                {
                    if ((c != '0') && (c != '1') && (c != GlobalFunctions.MASK_CHAR_NORMAL) && (c != GlobalFunctions.MASK_CHAR_DYNAMIC))
                    {
                        retVal = false;  // not a valid character for this notation
                        break;
                    }
                }
            }
            else if (copyOfVal.StartsWith("0x"))  // hex notation
            {
                copyOfVal = copyOfVal.Substring(2);  // strip off leading 0x chars
                copyOfVal = copyOfVal.ToUpper();
                char[] chars = copyOfVal.ToCharArray();
                foreach (char c in chars)
                {
                    if (!((c >= '0') && (c <= '9')) // not 0-9
                        && !((c >= 'A') && (c <= 'F')) // not A-F
                        && (c != GlobalFunctions.MASK_CHAR_NORMAL)
                        && (c != GlobalFunctions.MASK_CHAR_DYNAMIC))
                    {
                        retVal = false;  // not a valid character for this notation
                        break;
                    }
                }
            }
            else  // no indication that this is binary or hex, must be decimal - all values must be 0-9
            {
                char[] chars = copyOfVal.ToCharArray();
                foreach (char c in chars)
                {
                    if ((c < '0') || (c > '9'))
                    {
                        retVal = false;  // not a valid character for this notation
                        break;
                    }
                }
            }
            return retVal;
        }


        #endregion Conversions to BitArrays

        #region Helper functions for handling byte arrays

        //
        // CompareByteArrays - compares two byte arrays and returns true if they have the same content or false if they are different
        //
        public static bool CompareByteArrays(byte[] b1, byte[] b2)
        {
            if (b1.Length != b2.Length)
                return false;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                    return false;
            }
            return true;
        }

        //
        // byteArrayToGeneric - appends length bytes from bytes in data starting at offset and returns
        // them as an unsigned long.  If data contains fewer bytes, the value returned will be the
        // ones data has.  bigEndian controls the interpretation of the layout of data.
        //
        private static ulong byteArrayToGeneric(byte[] data, int offset, int length, bool bigEndian)
        {
            ulong ret = 0;

            if (data.Length - offset < length)
                length = data.Length - offset;

            byte[] workingArray = new byte[length];
            System.Array.Copy(data, offset, workingArray, 0, length);
            if (bigEndian)
            {
                for (int i = 0; i < workingArray.Length; i++)
                    ret = (ret << 8 | workingArray[i]);
            }
            else
            {
                for (int i = workingArray.Length - 1; i >= 0; i--)
                    ret = (ret << 8 | workingArray[i]);
            }

            return ret;
        }   // byteArrayToGeneric

        //
        // genericToByteArray - takes a ulong (unsigned) and turns it into a byte array of length
        // elements.  bigEndian controls how the values will be distributed; a bigEndian is as you
        // would normally write it (MSByte at index 0 through LSByte at index length-1).  A littleEndian
        // layout is in the opposite order.
        //
        //
        private static byte[] genericToByteArray(ulong data, int length, bool bigEndian)
        {
            byte[] ret = new byte[length];

            if (bigEndian)
            {
                for (int i = length-1; i >= 0; i--)
                {
                    ret[i] = (byte)(data & 0xFF);
                    data = data >> 8;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    ret[i] = (byte)(data & 0xFF);
                    data = data >> 8;
                }
            }
            return ret;
        }   // genericToByteArray

        //
        // ByteArrayToDWord - Appends 4 consecutive bytes from the byte array and returns them as
        // an unsigned int.  bigEndian determines how the bytes are joined into the number.
        //
        public static UInt32 ByteArrayToDWord(byte[] data, int offset, bool bigEndian)
        {
            UInt32 ret = 0;

            ret = (UInt32) (byteArrayToGeneric(data, offset, 4, bigEndian) & 0xFFFFFFFF);

            return ret;
        }

        //
        // DWordToByteArray - See notes on genericToByteArray.
        //
        public static byte[] DWordToByteArray(UInt32 data, bool bigEndian)
        {
            byte[] ret = null;

            ret = genericToByteArray(data, 4, bigEndian);

            return ret;
        }
        #endregion Helper functions for handling byte arrays

        #region String length adjustments
        //
        // SetToBitLength - if value isn't bitLength characters long, adds 0's to the front until it is without altering the number
        //    represented by the string.
        public static string SetToBitLength (string value, int bitLength)
        {
            string returnVal = "";
            int diffCount = value.Length - bitLength;
            if (diffCount < 0)  // value is too short, lengthen by adding 0s the front
            {
                diffCount *= -1; // need the absolute value of diffCount
                for (int i = 0; i < diffCount; i++)
                {
                    returnVal += "0";
                }
                returnVal += value;
            }
            else if (diffCount > 0) // value is too long, shorten by truncating from the front
            {
                returnVal = value.Substring(diffCount);
            }
            else  // everything is the right length
                returnVal = value;

            return returnVal;
        }
        #endregion String length adjustments

        #region Value validation
        public static bool ValueIsHex (string value) // determines whether the string contains all valid hex characters
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '0' ||
                    value[i] == '1' ||
                    value[i] == '2' ||
                    value[i] == '3' ||
                    value[i] == '4' ||
                    value[i] == '5' ||
                    value[i] == '6' ||
                    value[i] == '7' ||
                    value[i] == '8' ||
                    value[i] == '9' ||
                    value[i] == 'a' ||
                    value[i] == 'A' ||
                    value[i] == 'b' ||
                    value[i] == 'B' ||
                    value[i] == 'c' ||
                    value[i] == 'C' ||
                    value[i] == 'd' ||
                    value[i] == 'D' ||
                    value[i] == 'e' ||
                    value[i] == 'E' ||
                    value[i] == 'f' ||
                    value[i] == 'F')
                    continue;
                else
                    return false;
            }
            return true;
        }

        public static bool ValueIsBin (string value) // determines whether the string contains all valid binary characters
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '0' ||
                    value[i] == '1')
                    continue;
                else
                    return false;
            }
            return true;
        }

        public static bool ValueIsDec (string value) // determines whether the string contains all valid decimal characters
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '0' ||
                    value[i] == '1' ||
                    value[i] == '2' ||
                    value[i] == '3' ||
                    value[i] == '4' ||
                    value[i] == '5' ||
                    value[i] == '6' ||
                    value[i] == '7' ||
                    value[i] == '8' ||
                    value[i] == '9')
                    continue;
                else
                    return false;
            }
            return true;
        }
        #endregion Value validation

        #region String conversions
        public static string HexStringToBinaryString(string hex)
        {
            //	Makes required to generate a whole number of bytes
            if ((hex.Length % 2) == 1)
                hex = "0" + hex;

            string binStr = "";
            foreach (char c in hex)
            {
                binStr += HexCharToBinaryString[c];
            }

            return binStr;
        }

        public static string DecStringToBinaryString(string dec)
        {
            long longDec = Convert.ToInt64(dec, 10);
            return Convert.ToString(longDec, 2);
        }

        public static string BinStringToHexString(string bin)
        {
            int length = bin.Length;
            if ((length % 4) != 0)   // bin isn't a multiple of one hex character, thus prepend 0s to it
            {
                for (int i = 0; i < 4 - (length % 4); i++)
                {
                    bin = "0" + bin;
                }
            }

            length = bin.Length;
            string ret = "";
            for (int index = 0; index < length/4; index++)
            {
                int val = Convert.ToByte(bin.Substring(index*4, 4), 2);
                ret += Convert.ToString(val, 16);
            }

            return ret.ToUpper();
        }

        public static string BinStringToDecString(string bin)
        {
            long val = Convert.ToInt64(bin, 2);
            return Convert.ToString(val, 10);
        }

        public static string BinStringAnd(string binval1, string binval2)
        {
            int diffWidth = binval1.Length - binval2.Length;
            //	Two binStrings of differing widths... padding shorter with 0 bits.
            if (diffWidth < 0)
            {
                diffWidth = -1 * diffWidth;
                for (int i = 0; i < diffWidth; i++)
                {
                    binval1 = "0" + binval1;
                }
            }
            else if (diffWidth > 0)
            {
                for (int i = 0; i < diffWidth; i++)
                {
                    binval2 = "0" + binval2;
                }
            }

            int length = binval1.Length;
            StringBuilder retSb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                if (binval1[i] == '0')
                    retSb.Append('0');
                else
                    retSb.Append(binval2[i]);
            }

            return retSb.ToString();
        }

        public static string BinStringOr(string binval1, string binval2)
        {
            int diffWidth = binval1.Length - binval2.Length;
            //	Two binStrings of differing widths... padding shorter with 0 bits.
            if (diffWidth < 0)
            {
                diffWidth = -1 * diffWidth;
                for (int i = 0; i < diffWidth; i++)
                {
                    binval1 = "0" + binval1;
                }
            }
            else if (diffWidth > 0)
            {
                for (int i = 0; i < diffWidth; i++)
                {
                    binval2 = "0" + binval2;
                }
            }

            int length = binval1.Length;
            StringBuilder retSb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                if (binval1[i] == '1')
                    retSb.Append('1');
                else
                    retSb.Append(binval2[i]);
            }

            return retSb.ToString();
        }

        public static string BinStringXOr(string binval1, string binval2)
        {
            int diffWidth = binval1.Length - binval2.Length;
            //	Two binStrings of differing widths... padding shorter with 0 bits.
            if (diffWidth < 0)
            {
                diffWidth = -1 * diffWidth;
                for (int i = 0; i < diffWidth; i++)
                {
                    binval1 = "0" + binval1;
                }
            }
            else if (diffWidth > 0)
            {
                for (int i = 0; i < diffWidth; i++)
                {
                    binval2 = "0" + binval2;
                }
            }

            int length = binval1.Length;
            StringBuilder retSb = new StringBuilder(length);
            for (int i = 0; i < length; ++i)
            {
                retSb.Append(((binval1[i] == '1') ^ (binval2[i] == '1')) ? '1' : '0');
            }
            return retSb.ToString();
        }

        public static string BinStringNeg(string bin)
        {
            StringBuilder ret = new StringBuilder(bin.Length);
            for (int i = 0; i < bin.Length; i++)
            {
                if (bin[i] == '0')
                    ret.Append('1');
                else
                    ret.Append('0');
            }
            return ret.ToString();
        }
        #endregion String conversions

        #region Numeric conversions
        //
        // FromUlong - Takes the data given, and places it in length bytes in a byte array.
        // This is helpful when we know data is going to be at most 64 bits, and we want
        // to convert it.
        //
        public static byte[] FromUlong(ulong data, int length)
        {
            byte[] ret = new byte[length];
            byte[] br = new byte[8];
            br = genericToByteArray(data, 8, true);

            System.Array.Copy(br, Math.Max(0, (8-length)), ret, Math.Max(0, (length-8)), Math.Min(length, 8));

            return ret;
        }

        //
        // ToUlong - converts a byte array into a ulong.  Since this only deals
        // with 8 bytes (because you cannot express a number in more in 64 bits)
        // it will only take the last 8 bytes from data and use that.
        //
        public static ulong ToUlong(byte[] data)
        {
            ulong ret = 0;

            byte[] workingArray = new byte[8];
            System.Array.Copy(data, Math.Max(data.Length-8, 0), workingArray, Math.Max(0,8-data.Length), Math.Min(8,data.Length));

            ret = byteArrayToGeneric(workingArray, 0, 8, true);
            return ret;
        }

        #endregion Numeric conversions

        #region Public Class Variables
        public static byte[][] ByteToBinaryByteArray;
        public static byte[][] HexCharToBinaryByteArray;
        public static string[] HexCharToBinaryString;
        public static string[] ByteToHexString;
        public static byte[][] HexDigitToBinaryByteArray;
        public static string[] HexDigitToBinaryString;
        #endregion Public Class Variables
    }

    public class SafeHash : Hashtable
    {
        object DefaultObject;
        public SafeHash(object defaultObject) : base()
        {
            DefaultObject = defaultObject;
        }

        public override object this[object key]
        {
            get
            {
                object o = base[key];
                if (o == null)
                    return DefaultObject;
                else
                    return o;
            }
                                   
            set
            {
                base[key] = value;
            }
        }
    }
}
