using System;
using System.Linq;
using System.Text;
using Binder.ValueTypes;
using Binder.Converter;
using Binder.LogFile;
using Binder.MODBus.Read;
using Binder.Enums;
using Binder.MODBus.Write;

namespace Binder.MODBus
{
    public class BMODBus
    {
        public struct stMODBus
        {
            public byte[] btSend;   
            public byte[] btReceive;
            public int iEstimatedBytes2Read;
            public string strSendTelegramHex;
            public string strReceiveTelegramHex;
            public Enum enTelegramType;
            public Enum enValueTyp;
            public byte btTelegramReadFrameBytes;
            public string strErrorMessage;
            public string strValueHex;
            public string strValue;

        }

        public delegate void MessageEventDelegate(string strMessage);
        public static event MessageEventDelegate EventMessage;

        private static void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null) EventMessage(strMessage);
        }

        static BMODBus()
        {
            // static events: bound once for all instances, else each instance stays bound and repeats every message
            BMODBusRead.EventMessage += new BMODBusRead.MessageEventDelegate(ThrowEventMessage);
            BMODBusWrite.EventMessage += new BMODBusWrite.MessageEventDelegate(ThrowEventMessage);
        }

        public int ConvertString2BinderEnumTypValueInt32(string strTyp)
        {
            return Convert.ToInt32(ConvertString2BinderEnumTypValue(strTyp));
        }

        public Enum ConvertString2BinderEnumTypValue(string strTyp)
        {
            if (String.IsNullOrEmpty(strTyp)) return BValueTypes.enValueType.TypeUnkown;
            strTyp = strTyp.ToLower().Replace("const", String.Empty).Trim();
            switch (strTyp)
            {
                case "unsignedbyte": 
                case "byte": return BValueTypes.enValueType.TypeUInt8;
                case "signedbyte" : return BValueTypes.enValueType.TypeInt8;
                case "float": return BValueTypes.enValueType.TypeFloat32;
                case "floatlowhigh": return BValueTypes.enValueType.TypeFloat32LowHigh;
                case "longsignedint" : 
                case "long" : return BValueTypes.enValueType.TypeInt32;
                case "longunsignedint" : return BValueTypes.enValueType.TypeUInt32;
                case "longunsignedintlowhigh" : return BValueTypes.enValueType.TypeUInt32LowHigh;
                case "bit" : return BValueTypes.enValueType.TypeBinaryUInt16;
                case "binary" : return BValueTypes.enValueType.TypeBinaryUInt32;
                case "hex" : return BValueTypes.enValueType.TypeHexUInt16;
                case "longhex" : return BValueTypes.enValueType.TypeHexUInt32;
                case "boolean" : return BValueTypes.enValueType.TypeBoolean1;
                case "enum" : return BValueTypes.enValueType.TypeEnumUInt16;
                case "string" : return BValueTypes.enValueType.TypeString;
                case "date" : return BValueTypes.enValueType.TypeDateInt32;
                case "timeabs" : return BValueTypes.enValueType.TypeTimeAbsUInt32;
                case "timeabslowhigh" : return BValueTypes.enValueType.TypeTimeAbsUInt32LowHigh;
                case "version" : return BValueTypes.enValueType.TypeVersionUInt32;
                case "seconds" : return BValueTypes.enValueType.TypeSecondsUInt32;
                case "secondslowhigh" : return BValueTypes.enValueType.TypeSecondsUInt32LowHigh;
                case "int" : 
                case "signedint" : return BValueTypes.enValueType.TypeInt16;
                case "word" :
                case "unsignedint" : return BValueTypes.enValueType.TypeUInt16;
                case "partno" :  return BValueTypes.enValueType.TypePartNoUInt32;
                case "passworduser" :  return BValueTypes.enValueType.TypePUserString;
                case "passwordservice" :  return BValueTypes.enValueType.TypePServieUInt32;
                case "canid" :  return BValueTypes.enValueType.TypeCANIDUInt29;
                case "nodeid" :  return BValueTypes.enValueType.TypeNodeIDUInt32;
                case "int10" :
                case "int16div10" :  return BValueTypes.enValueType.TypeInt16Div10;
                case "utf8" : return BValueTypes.enValueType.TypeUTF8;
                case "worduint16": return BValueTypes.enValueType.TypeWordUInt16;
                case "wordint16": return BValueTypes.enValueType.TypeWordInt16;
                default:
                    new BLogFile().LogEventsDirect2File("ConvertString2BinderEnumTypValue Unkown Type " + strTyp);
                    return BValueTypes.enValueType.TypeUnkown;
            }
        }

        /// <summary>
        /// Read Value via MODBus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Address</param>
        /// <param name="i32ModBusAddress">Integer (32 Bit) MODBUS Adress</param>
        /// <param name="enTypeValue">Enum: BValueTypes.enValueType. e.g BValueTypes.enValueType.TypeInt32</param>
        /// <param name="usCharacterCount_StringOnly">Only use for Strings</param>
        public stMODBus ReadValue(string strCOMPortName, byte btSlaveAddress, Int32 i32ModBusAddress, Enum enTypeValue, ushort usCharacterCount_StringOnly)
        {
            if (i32ModBusAddress < 0 || i32ModBusAddress > 0xffff) return new stMODBus { strErrorMessage = "MOD Bus Address Out Of Range" };
            return ReadValueLowLevel(strCOMPortName, btSlaveAddress, Convert.ToUInt16(i32ModBusAddress), enTypeValue, usCharacterCount_StringOnly);
        }

        /// <summary>
        /// Read Value via MODBus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Address</param>
        /// <param name="usModBusAddress">USHORT MODBus Adress</param>
        /// <param name="iTypeValue">Integer Type Value: i.e. from File Import</param>
        /// <param name="usCharacterCount_StringOnly">Only use for Strings</param>
        public stMODBus ReadValue(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, Int32 iTypeValue, ushort usCharacterCount_StringOnly)
        {
            return ReadValueLowLevel(strCOMPortName, btSlaveAddress, usModBusAddress,
                Convert2Enum(iTypeValue, BValueTypes.enValueType.TypeUnkown), usCharacterCount_StringOnly);
        }

        /// <summary>
        /// Read Value via Mod Bus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Addresse</param>
        /// <param name="usModBusAddress">Unsigned INT16 Mod BUS Adress</param>
        /// <param name="strTypeValue">STRING Type of Value (Enum: BValueTypes.enValueType); i.e. Const Int32</param>
        public stMODBus ReadValue(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, string strTypeValue)
        {
            Enum enWert = BEnums.GetEnumOfEnums(typeof(BValueTypes.enValueType), strTypeValue, BValueTypes.enValueType.TypeInt32, true);
            return ReadValueLowLevel(strCOMPortName, btSlaveAddress, usModBusAddress, enWert, 0);
        }

        /// <summary>
        /// Read Value via MODBus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Address</param>
        /// <param name="i32ModBusAddress">Integer (32 Bit) MODBUS Adress</param>
        /// <param name="enTypeValue">Enum: BValueTypes.enValueType. e.g BValueTypes.enValueType.TypeInt32</param>
        public stMODBus ReadValue(string strCOMPortName, byte btSlaveAddress, Int32 i32ModBusAddress, Enum enTypeValue)
        {
            if (i32ModBusAddress < 0 || i32ModBusAddress > 0xffff) return new stMODBus { strErrorMessage = "MOD Bus Address Out Of Range" };
            return ReadValueLowLevel(strCOMPortName, btSlaveAddress, Convert.ToUInt16(i32ModBusAddress), enTypeValue, 0);
        }

        /// <summary>
        /// Read Value via MODBus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Address</param>
        /// <param name="usModBusAddress">USHORT MODBus Adress</param>
        /// <param name="enTypeValue">Enum: BValueTypes.enValueType. e.g BValueTypes.enValueType.TypeInt32</param>
        public stMODBus ReadValue(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, Enum enTypeValue)
        {
            return ReadValueLowLevel(strCOMPortName, btSlaveAddress, usModBusAddress, enTypeValue, 0);
        }

        /// <summary>
        /// Read Value via MODBus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Address</param>
        /// <param name="usModBusAddress">USHORT MODBus Adress</param>
        /// <param name="enTypeValue">Enum: BValueTypes.enValueType. e.g BValueTypes.enValueType.TypeInt32</param>
        /// <param name="usCharacterCount_StringOnly">Only use for Strings</param>
        public stMODBus ReadValue(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, Enum enTypeValue, ushort usCharacterCount_StringOnly)
        {
            return ReadValueLowLevel(strCOMPortName, btSlaveAddress, usModBusAddress, enTypeValue, usCharacterCount_StringOnly);
        }

        /// <summary>
        /// Read Value via MODBus
        /// </summary>
        /// <param name="strCOMPortName">String COM Port Name</param>
        /// <param name="btSlaveAddress">Byte Slave Address</param>
        /// <param name="usModBusAddress">USHORT MODBus Adress</param>
        /// <param name="enTypeValue">Enum: BValueTypes.enValueType. e.g BValueTypes.enValueType.TypeInt32</param>
        /// <param name="usCharacterCount_StringOnly">Only use for Strings</param>
        private stMODBus ReadValueLowLevel(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, Enum enTypeValue, ushort usCharacterCount_StringOnly)
        {
            stMODBus stm = new stMODBus();
            try
            {
                switch (Convert.ToInt32(enTypeValue))
                {
                    case (int)BValueTypes.enValueType.TypeString:
                        {
                            stm = new BMODBusRead().ReadString(strCOMPortName, btSlaveAddress, usModBusAddress, usCharacterCount_StringOnly);
                            if (stm.strErrorMessage != null) return stm;
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeInt8:
                        {
                            stm = new BMODBusRead().Read8Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = SByte.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber).ToString();
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt8:
                        {
                            stm = new BMODBusRead().Read8Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = Byte.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber).ToString();
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeFloat32:
                        {
                            stm = new BMODBusRead().ReadFloat32(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            float fValue = BConverter.ConvertHexString2Float(stm.strValueHex);
                            stm.strValue = BConverter.ConvertFloat2DecimalPointString(fValue);
                        }
                        break;

                    case (int)BValueTypes.enValueType.TypeFloat32LowHigh:
                        {
                            stm = new BMODBusRead().ReadFloat32(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValueHex = stm.strValueHex.Substring(4) + stm.strValueHex.Substring(0, 4);   // Low-Word zuerst
                            float fValue = BConverter.ConvertHexString2Float(stm.strValueHex);
                            stm.strValue = BConverter.ConvertFloat2DecimalPointString(fValue);
                        }
                        break;

                    case (int)BValueTypes.enValueType.TypeInt32:
                        {
                            stm = new BMODBusRead().Read32Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = Int32.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber).ToString();
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt32:
                        {
                            stm = new BMODBusRead().Read32Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = UInt32.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber).ToString();
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt32LowHigh:
                    case (int)BValueTypes.enValueType.TypeWordUInt32:
                        {
                            stm = new BMODBusRead().Read32Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            stm.strValueHex = ConvertTypeUInt32LowHighFromRead(stm.strValueHex);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = BConverter.ConvertHexString2UInt32(stm.strValueHex, 0).ToString();
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeInt16:
                    case (int)BValueTypes.enValueType.TypeWordInt16:
                        {
                            stm = new BMODBusRead().Read16Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = Int16.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber).ToString();
                        }
                        break;

                    case (int)BValueTypes.enValueType.TypeUInt16:
                    case (int)BValueTypes.enValueType.TypeWordUInt16:
                        {
                            stm = new BMODBusRead().Read16Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = UInt16.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber).ToString();
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeCANIDUInt29:
                    case (int)BValueTypes.enValueType.TypeNodeIDUInt32:
                        {
                            stm = new BMODBusRead().Read32Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = stm.strValueHex;
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeHexUInt16:
                    case (int)BValueTypes.enValueType.TypeBinaryUInt16:
                        {
                            stm = new BMODBusRead().Read16Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;
                            stm.strValue = stm.strValueHex;
                        }
                        break;

                        // Return Int16 / 10 Float String
                    case (int)BValueTypes.enValueType.TypeInt16Div10:
                        {
                            stm = new BMODBusRead().Read16Bit(strCOMPortName, btSlaveAddress, usModBusAddress);
                            if (stm.strErrorMessage != null) return stm;

                            
                            float fWert = Int16.Parse(stm.strValueHex, System.Globalization.NumberStyles.HexNumber) / 10.0f;
                            stm.strValue = BConverter.ConvertFloat2DecimalPointString(fWert);
                        }
                        break;
                    default:
                        {
                            stm.strErrorMessage = "MOD Bus Read Value: Unkown Value Typ";
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                if(stm.strErrorMessage == null) stm.strErrorMessage = ex.Message + "  " + ex.StackTrace;
            }
            return stm;
        }

        /// <summary>
        /// MOD Bus Write Value
        /// </summary>
        /// <param name="strCOMPortName">String: COM Port Name</param>
        /// <param name="btSlaveAddress">Byte: Slave Address</param>
        /// <param name="i32ModBusAddress">Int32: MOD Bus Adress as Int32</param>
        /// <param name="iTypeValue">Int32: Type of Value. BValueTypes.enValueType Enum Value</param>
        /// <param name="strValue">String</param>
        /// <returns>stMODBus Structure</returns>
        public stMODBus WriteValue(string strCOMPortName, byte btSlaveAddress, Int32 i32ModBusAddress, int iTypeValue, string strValue)
        {
            if (i32ModBusAddress < 0 || i32ModBusAddress > 0xffff) return new stMODBus { strErrorMessage = "MOD Bus Address Out Of Range" };
            return WriteValueLowLevel(strCOMPortName, btSlaveAddress, Convert.ToUInt16(i32ModBusAddress),
                Convert2Enum(iTypeValue, BValueTypes.enValueType.TypeUnkown), strValue);
        }

        /// <summary>
        /// MOD Bus Write Value
        /// </summary>
        /// <param name="strCOMPortName">String: COM Port Name</param>
        /// <param name="btSlaveAddress">Byte: Slave Address</param>
        /// <param name="usModBusAddress">UInt16: MOD Bus Address as USHORT</param>
        /// <param name="iTypeValue">Int32: Type of Value. BValueTypes.enValueType Enum Value</param>
        /// <param name="strValue">String</param>
        /// <returns>stMODBus Structure</returns>
        public stMODBus WriteValue(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, int iTypeValue, string strValue)
        {
            return WriteValueLowLevel(strCOMPortName, btSlaveAddress, usModBusAddress,
                Convert2Enum(iTypeValue, BValueTypes.enValueType.TypeUnkown), strValue);
        }

        /// <summary>
        /// MOD Bus Write Value
        /// </summary>
        /// <param name="strCOMPortName">String: COM Port Name</param>
        /// <param name="btSlaveAddress">Byte: Slave Address</param>
        /// <param name="i32ModBusAddress">Int32: MOD Bus Adress as Int32</param>
        /// <param name="enTypeValue">Enum: Const Bus Type, i.e BValueTypes.enValueType.TypeInt32</param>
        /// <param name="strValue">String</param>
        /// <returns>stMODBus Structure</returns>
        public stMODBus WriteValue(string strCOMPortName, byte btSlaveAddress, Int32 i32ModBusAddress, Enum enTypeValue, string strValue)
        {
            if (i32ModBusAddress < 0 || i32ModBusAddress > 0xffff) return new stMODBus { strErrorMessage = "MOD Bus Address Out Of Range" };
            return WriteValueLowLevel(strCOMPortName, btSlaveAddress, Convert.ToUInt16(i32ModBusAddress), enTypeValue, strValue);
        }
        /// <summary>
        /// MOD Bus Write Value
        /// </summary>
        /// <param name="strCOMPortName">String: COM Port Name</param>
        /// <param name="btSlaveAddress">Byte: Slave Address</param>
        /// <param name="usModBusAddress">UInt16: MOD Bus Address as USHORT</param>
        /// <param name="enTypeValue">Enum: Const Bus Type, i.e BValueTypes.enValueType.TypeInt32</param>
        /// <param name="strValue">String</param>
        /// <returns>stMODBus Structure</returns>
        public stMODBus WriteValue(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, Enum enTypeValue, string strValue)
        {
            return WriteValueLowLevel(strCOMPortName, btSlaveAddress, usModBusAddress, enTypeValue, strValue);
        }

        /// <summary>
        /// MOD Bus Write Value
        /// </summary>
        /// <param name="strCOMPortName">String: COM Port Name</param>
        /// <param name="btSlaveAddress">Byte: Slave Address</param>
        /// <param name="usModBusAddress">UInt16: MOD Bus Address as USHORT</param>
        /// <param name="enTypeValue">Enum: Const Bus Type, i.e BValueTypes.enValueType.TypeInt32</param>
        /// <param name="strValue">String</param>
        /// <returns>stMODBus Structure</returns>
        private stMODBus WriteValueLowLevel(string strCOMPortName, byte btSlaveAddress, UInt16 usModBusAddress, Enum enTypeValue, string strValue)
        {
            stMODBus stm = new stMODBus();

            if (strValue == null)
            {
                stm.strErrorMessage = "MOD Bus Write Value String Is Null";
                return stm;
            }
            strValue =  strValue.Trim();
            if (strValue == String.Empty)
            {
                stm.strErrorMessage = "MOD Bus Write Value String Is Empty";
                return stm;
            }

            try
            {
                
                switch (Convert.ToInt32(enTypeValue))
                {
                    case (int)BValueTypes.enValueType.TypeString:
                        {
                            stm = new BMODBusWrite().WriteString(strCOMPortName, btSlaveAddress, usModBusAddress, BConverter.ConvertString2Bytes(strValue));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeInt8:
                        {
                            stm = new BMODBusWrite().Write8Bit(strCOMPortName, btSlaveAddress, usModBusAddress, (BitConverter.GetBytes((Int16)Convert.ToSByte(strValue)))[0]);
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt8:
                        {
                            stm = new BMODBusWrite().Write8Bit(strCOMPortName, btSlaveAddress, usModBusAddress, (BitConverter.GetBytes((Int16)Convert.ToByte(strValue)))[0]);
                        }
                        break;

                    case (int)BValueTypes.enValueType.TypeInt16:
                    case (int)BValueTypes.enValueType.TypeWordInt16:
                        {
                            stm = new BMODBusWrite().Write16Bit(strCOMPortName, btSlaveAddress, usModBusAddress, BitConverter.GetBytes(Convert.ToInt16(strValue)));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt16:
                    case (int)BValueTypes.enValueType.TypeWordUInt16:
                        {
                            stm = new BMODBusWrite().Write16Bit(strCOMPortName, btSlaveAddress, usModBusAddress, BitConverter.GetBytes(Convert.ToUInt16(strValue)));
                        }
                        break;

                    // Write Float String * 10 as Int16
                    case (int)BValueTypes.enValueType.TypeInt16Div10:
                        {
                            float fWert = BConverter.ConvertFloatString2Single(strValue) * 10.0f;
                            stm = new BMODBusWrite().Write16Bit(strCOMPortName, btSlaveAddress, usModBusAddress,
                                BitConverter.GetBytes(Convert.ToInt16(fWert)));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeInt32:
                        {
                            stm = new BMODBusWrite().Write32Bit(strCOMPortName, btSlaveAddress, usModBusAddress, BitConverter.GetBytes(Convert.ToInt32(strValue)));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt32:
                        {
                            stm = new BMODBusWrite().Write32Bit(strCOMPortName, btSlaveAddress, usModBusAddress, BitConverter.GetBytes(Convert.ToUInt32(strValue)));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeUInt32LowHigh:
                    case (int)BValueTypes.enValueType.TypeWordUInt32:
                        {
                            stm = new BMODBusWrite().Write32Bit(strCOMPortName, btSlaveAddress, usModBusAddress, ConvertTypeUInt32LowHigh2Write(strValue));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeFloat32:
                        {
                            stm = new BMODBusWrite().WriteFloat32(strCOMPortName, btSlaveAddress, usModBusAddress, BConverter.ConvertFloatString2Single(strValue));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeFloat32LowHigh:
                        {
                            stm = new BMODBusWrite().WriteFloat32LowHigh(strCOMPortName, btSlaveAddress, usModBusAddress, BConverter.ConvertFloatString2Single(strValue));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeCANIDUInt29:
                    case (int)BValueTypes.enValueType.TypeNodeIDUInt32:
                        {
                            stm = new BMODBusWrite().Write32Bit(strCOMPortName, btSlaveAddress, usModBusAddress, BitConverter.GetBytes(BConverter.ConvertHexString2UInt32(strValue, 0)));
                        }
                        break;
                    case (int)BValueTypes.enValueType.TypeHexUInt16:
                    case (int)BValueTypes.enValueType.TypeBinaryUInt16:
                        stm = new BMODBusWrite().Write16Bit(strCOMPortName, btSlaveAddress, usModBusAddress, BitConverter.GetBytes(BConverter.ConvertHexString2UInt16(strValue, 0)));

                        break;
                    default:
                        {
                            stm.strErrorMessage = "MOD Bus Write Value: Unkown Value Typ";
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                if (stm.strErrorMessage == null) stm.strErrorMessage = ex.Message + "  " + ex.StackTrace;
            }
            stm.strValue = strValue;
            return stm;
        }


        private string ConvertTypeUInt32LowHighFromRead(string strValueHex)
        {
            UInt32 ui32Word = BConverter.ConvertHexString2UInt32(strValueHex, 0);
            UInt32 ui32LowHigh = (ui32Word & 0x0000ffff) << 16;
            ui32LowHigh |= ((ui32Word & 0xffff0000) >> 16);

            return BConverter.ConvertUInt32ToHexString(ui32LowHigh);
        }

        private byte[] ConvertTypeUInt32LowHigh2Write(string strValue)
        {
            try
            {
                UInt32 ui32Word = BConverter.ConvertString2UInt32(strValue, 0);
                UInt32 ui32LowHigh = (ui32Word & 0x0000ffff) << 16; 
                ui32LowHigh |= ((ui32Word & 0xffff0000) >> 16);

                return BitConverter.GetBytes(ui32LowHigh);

            }
            catch (Exception ex) { new BLogFile().LogEventsDirect2File(ex);  return null; }
        }

        /// <summary>
        /// Convert Int32 to BValueTypes.enValueType
        /// </summary>
        /// <param name="iValue">Int32 Value</param>
        /// <param name="enDefault">Default Values (from BValueTypes.enValueType)</param>
        private Enum Convert2Enum(int iValue, Enum enDefault)
        {
            try
            {
                return (Enum)Enum.Parse(typeof(BValueTypes.enValueType), Enum.GetNames(typeof(BValueTypes.enValueType))[iValue]);
            }
            catch { return enDefault; }
        }

        /// <summary>
        /// Get Com Port Names
        /// </summary>
        public string[] GetCOMPortsByName
        {
            get
            {
                return Binder.COMPort.LowLevel.BCOMPortLowLevel.GetCOMPortNames;
            }
        }






    }
}
