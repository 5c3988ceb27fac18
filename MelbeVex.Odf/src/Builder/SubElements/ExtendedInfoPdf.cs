/*
 * Builds the extended-info block for a PDF report from the report information given to the
 * constructor. It holds the report title and a version string made of Version and Correction
 * joined by a dot, so 3 and 1 give "3.1".
 */
using MelbeVex.Infrastructure.Event.Reports;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements
{
	public class ExtendedInfoPdf : IExtendedInfos
	{

		private readonly ReportInformation _reportInformation;

		public ExtendedInfoPdf(ReportInformation reportInformation)
		{
			_reportInformation = reportInformation;
		}

		public extendedInfosType GetExtendedInfos()
		{
			var odfExtendedInfosType = new extendedInfosType();
			var extendedInfoList = new List<extendedDataType>();

			var extendedDateType1 = new extendedDataType("EI", "REPORT_TITLE", _reportInformation.ReportName);
			extendedInfoList.Add(extendedDateType1);

			var extendedDateType2 = new extendedDataType("EI", "VERSION", _reportInformation.Version + "." + _reportInformation.Correction);
			extendedInfoList.Add(extendedDateType2);

			odfExtendedInfosType.ExtendedInfo = extendedInfoList.ToArray();
			return odfExtendedInfosType;
		}
	}
}
