using System;

using Binder.MODBus.Telegram;
using Binder.ValueTypes;

namespace Binder.MODBus.Write
{
    /// <summary>
    /// MODBus RTU Write
    /// Polnummer 6 (ein Register) und 16 (n Register)
    /// slave address,function code,register address,(count,byte count),data,CRC low,CRC high
    /// Registerwerte werden High-Byte zuerst gesendet (wie BMODBusRead sie liest)
    /// </summary>
    public class BMODBusWrite
    {
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// On Error Show Window with Message
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }

        #region Write

        /// <summary>
        /// Schreibt 8 Bits als Registerwert (High-Byte 0)
        /// </summary>
        public BMODBus.stMODBus Write8Bit(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            byte btValue)
        {
            return new BMODBusTelegram().Write(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.WriteOneWord,
                BValueTypes.enValueType.TypeInt8,
                btSlaveAddress,
                usModBusAddress,
                new byte[] { 0, btValue });
        }
        /// <summary>
        /// Schreibt 16 Bits (ein Register), btValue wie BitConverter.GetBytes (Low-Byte zuerst)
        /// </summary>
        public BMODBus.stMODBus Write16Bit(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            byte[] btValue)
        {
            return new BMODBusTelegram().Write(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.WriteOneWord,
                BValueTypes.enValueType.TypeInt16,
                btSlaveAddress,
                usModBusAddress,
                Reverse(btValue));
        }
        /// <summary>
        /// Schreibt 32 Bits (2 Register), btValue wie BitConverter.GetBytes (Low-Byte zuerst)
        /// </summary>
        public BMODBus.stMODBus Write32Bit(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            byte[] btValue)
        {
            return new BMODBusTelegram().Write(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.WriteNWords,
                BValueTypes.enValueType.TypeInt32,
                btSlaveAddress,
                usModBusAddress,
                Reverse(btValue));
        }
        /// <summary>
        /// Schreibt Float (2 Register) in der Byte-Folge, die BMODBusRead.ReadFloat32 zurückliest
        /// </summary>
        public BMODBus.stMODBus WriteFloat32(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            float fValue)
        {
            return new BMODBusTelegram().Write(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.WriteNWords,
                BValueTypes.enValueType.TypeFloat32,
                btSlaveAddress,
                usModBusAddress,
                BitConverter.GetBytes(fValue));
        }
        /// <summary>
        /// Schreibt Float (2 Register) mit getauschten Registern (Low-Word zuerst)
        /// </summary>
        public BMODBus.stMODBus WriteFloat32LowHigh(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            float fValue)
        {
            byte[] bt = BitConverter.GetBytes(fValue);
            return new BMODBusTelegram().Write(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.WriteNWords,
                BValueTypes.enValueType.TypeFloat32LowHigh,
                btSlaveAddress,
                usModBusAddress,
                new byte[] { bt[2], bt[3], bt[0], bt[1] });
        }
        /// <summary>
        /// Schreibt einen String (zwei Zeichen je Register)
        /// </summary>
        public BMODBus.stMODBus WriteString(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            byte[] btString)
        {
            return new BMODBusTelegram().Write(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.WriteNWords,
                BValueTypes.enValueType.TypeString,
                btSlaveAddress,
                usModBusAddress,
                btString);
        }

        private static byte[] Reverse(byte[] btValue)
        {
            if (btValue == null)
                return (null);
            byte[] bt = (byte[])btValue.Clone();
            Array.Reverse(bt);
            return (bt);
        }
        #endregion
    }
}
