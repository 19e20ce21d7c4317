/*
 * Declares TextEditPlzInitializer, which has only an empty constructor.
 */
namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
    internal class TextEditPlzInitializer
    {
        public TextEditPlzInitializer()
        {
        }
    }
}
