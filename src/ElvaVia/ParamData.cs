/*
 * Holds one parameter's address, given by mainIndex and subIndex, with its size, type flags and
 * two values.
 */
namespace ElvaVia
{
    public class ParamData
    {
        /// <summary>
        /// check if same parameter address
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool IsEqual(ParamData param)
        {
            // Equality is by address only; values and flags are ignored, and a null argument
            // throws.
            if (this.mainIndex == param.mainIndex && this.subIndex == param.subIndex)
                return true;
            return false;
        }

        public int mainIndex = 0;

        public int subIndex = 0;

        public bool dataType_isUint = false;

        public int dataSize = 0;

        public int value_Servo = 0;

        public int value_Target = 0;

        public bool isSigned = false;

        public bool isHexForNEMO = false;
    }
}
