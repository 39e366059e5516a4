using System;
using Binder.CommonStaticConstant;
using Binder.Converter.Bytes;
using Binder.LogFile;

using Binder.Converter;
using Binder.MODBus.Telegram;
using Binder.ValueTypes;

namespace Binder.MODBus.Read
{
    /// <summary>
    /// MODBus RTU Read
    /// Polnummer 3
    /// slave address,register address,function code(3),CRC low,CRC high
    /// </summary>
    public class BMODBusRead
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

        #region Read

        /// <summary>
        /// Lies 8 Bits (Teilregisterwert) zurück
        /// </summary>
        /// <param name="btSlaveAddress"></param>
        /// <param name="usModBusAddress"></param>
        /// <returns></returns>
        public BMODBus.stMODBus Read8Bit(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress)
        {
            return new BMODBusTelegram().Read(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.ReadNWords03,
                BValueTypes.enValueType.TypeInt8,
                btSlaveAddress,
                usModBusAddress,
                1);
        }
        /// <summary>
        /// Lies 16 Bits (Registerwert) zurück
        /// </summary>
        /// <param name="btSlaveAddress"></param>
        /// <param name="usModBusAddress"></param>
        /// <returns></returns>
        public BMODBus.stMODBus Read16Bit(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress)
        {
            return new BMODBusTelegram().Read(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.ReadNWords03,
                BValueTypes.enValueType.TypeInt16,
                btSlaveAddress,
                usModBusAddress,
                1);
        }
        /// <summary>
        /// Lies 32 Bits ( 2 Registerwert) zurück
        /// </summary>
        /// <param name="btSlaveAddress"></param>
        /// <param name="usModBusAddress"></param>
        /// <returns></returns>
        public BMODBus.stMODBus Read32Bit(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress)
        {
            return new BMODBusTelegram().Read(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.ReadNWords03,
                BValueTypes.enValueType.TypeInt32,
                btSlaveAddress,
                usModBusAddress,
                2);
        }
        /// <summary>
        /// MODBus Polnummer 3 Code:
        /// slave address, function code(3),register address,CRC-16(CRC):CRC-Low,CRC-High
        /// </summary>
        /// <param name="btSlaveAddress"></param>
        /// <param name="usModBusAddress"></param>
        /// <returns></returns>
        public BMODBus.stMODBus ReadFloat32(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress)
        {
            return new BMODBusTelegram().Read(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.ReadNWords03,
                BValueTypes.enValueType.TypeFloat32,
                btSlaveAddress,
                usModBusAddress,
                2);
        }
        /// <summary>
        /// MODBus Polnummer 3 Code:
        /// slave address, function code(3),register address,CRC-16(CRC):CRC-Low,CRC-High
        /// </summary>
        /// <param name="btSlaveAddress"></param>
        /// <param name="usModBusAddress"></param>
        /// <param name="usCharacterCount"></param>
        /// <returns></returns>
        public BMODBus.stMODBus ReadString(
            string strCOMPortName,
            byte btSlaveAddress,
            ushort usModBusAddress,
            ushort usCharacterCount)
        {
            BMODBus.stMODBus stModbus = new BMODBusTelegram().Read(
                strCOMPortName,
                BMODBusTelegram.enTelegramType.ReadNWords03,
                BValueTypes.enValueType.TypeString,
                btSlaveAddress,
                usModBusAddress,
                (ushort)Math.Ceiling(usCharacterCount / 2F));
            if (string.IsNullOrEmpty(stModbus.strValueHex))
                return stModbus;
            stModbus.strValue = BConverter.ConvertHexString2String(stModbus.strValueHex);
            return stModbus;
        }
        #endregion
    }
}
