/*
 * Returns the lead time in days for a SEPA debit. B2B gives 2 days for any sequence type;
 * otherwise FRST and OOFF give 6, RCUR and FNAL give 3, and any other type gives 0.
 */
namespace VELVORA.GEObüro.GeldTransfer.Data
{
	class SepaFrist
	{
		public int GetTage(SepaSequenceType sequenceType, bool b2b)
		{
			int result = 0;
			if (b2b)
			{
				result = 2;
			}
			else if (sequenceType == SepaSequenceType.FRST || sequenceType == SepaSequenceType.OOFF)
			{
				result = 6;
			}
			else if (sequenceType == SepaSequenceType.RCUR || sequenceType == SepaSequenceType.FNAL)
			{
				result = 3;
			}

			return result;
		}
	}
}
