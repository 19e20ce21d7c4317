/*
 * Maps a nullable bool to a DruckStatus and back: true is Bereit, false is Erledigt, null is
 * Zurückgestellt.
 */
namespace VELVORA.GEObüro.Contracts
{
    public class DruckStatusConverter
    {
        public DruckStatus ConvertToDruckStatus(bool? value)
        {
            if (value ?? false)
            {
                return DruckStatus.Bereit;
            }
            else if (!(value ?? true))
            {
                return DruckStatus.Erledigt;
            }
            else
            {
                return DruckStatus.Zurückgestellt;
            }
        }

        public bool? ConvertToBool(DruckStatus value)
        {
            switch (value)
            {
                case DruckStatus.Bereit: return true;
                case DruckStatus.Erledigt: return false;
            }
            // Every other enum value maps to null, so all three cases round-trip.
            return null;
        }
    }
}
