/*
 * Offers every value of the converter's enum except AUFTEILUNGSART.Undefiniert as a standard
 * value, keeping the base order, so a selection list cannot offer Undefiniert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class AufteilungsartConverter : GenericEnumConverter
	{
		public AufteilungsartConverter(Type poEnumType) : base(poEnumType)
		{
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			StandardValuesCollection standardValues = base.GetStandardValues(context);
			List<AufteilungsManager.AUFTEILUNGSART> aufteilungsarten = new List<AufteilungsManager.AUFTEILUNGSART>();

			// Each base value is cast to AUFTEILUNGSART, so the converter only works for that enum
			// type.
			foreach (AufteilungsManager.AUFTEILUNGSART aufteilungsart in standardValues)
			{
				if (aufteilungsart != AufteilungsManager.AUFTEILUNGSART.Undefiniert)
				{
					aufteilungsarten.Add(aufteilungsart);
				}
			}

			return new StandardValuesCollection(aufteilungsarten);
		}
	}
}
