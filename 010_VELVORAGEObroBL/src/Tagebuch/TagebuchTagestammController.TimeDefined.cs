namespace VELVORA.GEObüro.BL.Tagebuch
{
    public partial class TagebuchTagestammController
    {
        /// <summary>
        /// A preset time of 0 (or less) means none is configured.
        /// </summary>
        private static bool IsTimeDefined(float time) => time > 0;
    }
}
