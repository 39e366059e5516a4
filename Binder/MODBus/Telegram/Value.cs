namespace Binder.MODBus.Telegram
{
    /// <summary>
    /// Value types of a MODBus telegram. The members shared with
    /// BValueTypes.enValueType carry its numbers (BMODBusRead passes those).
    /// </summary>
    public static class Value
    {
        public enum enValueTyp : int
        {
            CHAR = 1,               // BValueTypes.enValueType.TypeInt8
            INT32IEEE = 2,          // TypeFloat32
            INT32 = 4,              // TypeInt32
            ASCIZ = 13,             // TypeString
            INT16 = 20,             // TypeInt16
            SEQBYTE = 101,
            SEQWORD = 102,
            DATEYEARMONTHSEC = 103,
            WEEKDAYDATETYP = 104,
            TIMEDATETYP = 105,
            INT32TACHO = 106,
            TIME = 107,
            INT = 108,
        }
    }
}
