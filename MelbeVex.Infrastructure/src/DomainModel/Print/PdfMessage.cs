/*
 * Abstract base for stored PDF messages, identified by OrisCode, Version and Correction and
 * carrying a published flag. Subclasses bind it to a category, competition or segment, and the
 * constructor stores the cpDocument string in CpContent.
 */
using System;

namespace MelbeVex.Infrastructure.DomainModel.Print
{
	public abstract class PdfMessage : DomainObject<int>
	{
		public virtual int Correction { get; set; }

		public virtual string CpContent { get; set; }

		public virtual string OrisCode { get; set; }

		public virtual bool PublishedState { get; set; }

		public virtual int Version { get; set; }

		protected PdfMessage()
		{
		}

		protected PdfMessage(string orisCode, bool publishedState, int version, int correction, string cpDocument)
		{
			OrisCode = orisCode;
			PublishedState = publishedState;
			Version = version;
			Correction = correction;
			CpContent = cpDocument;
		}
	}
}
