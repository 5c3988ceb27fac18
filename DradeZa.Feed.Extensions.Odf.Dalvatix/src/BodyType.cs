namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Model {
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Collections.ObjectModel;

	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(TypeName = "bodyType")]
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute(
		"DradeZa.Stdk.OvrSpecific.OdfSerializer.Generator",
		"1.1.24277.1+c1bdb1bf929772bc225c4627c1db1a7868f2ffb0")]
	[System.Xml.Serialization.XmlRootAttribute("OdfBody", Namespace = "", IsNullable = false)]
	public class BodyType : DradeZa.Feed.Extensions.Odf.Interfaces.IBodyType {

		/// <remarks/>
		private CompetitionType competitionField;
		private System.Collections.ObjectModel.Collection<string> noteField;

		private string competitionCodeField;

		private string documentCodeField;
	
		private string documentSubcodeField;

		private DocumentTypeType documentTypeField;
	
		private string documentSubtypeField;
	
		private int versionField;
	
		private ResultStatusType resultStatusField;

		private bool resultStatusFieldSpecified;
		
		private string languageField;
	
		private FeedFlagType feedFlagField;
	
		private string dateField;

		private string timeField;
	
		private string logicalDateField;
	
		private string sourceField;
	
		private string commandParam1Field;
	
		private string commandParam2Field;
	
		private string commandParam3Field;
	
		private string commandParam4Field;
	
		private string commandParam5Field;
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DocumentSubType {
			set {
				this.documentSubtypeField = value;
			}
			get {
				return this.documentSubtypeField;
			}
		}

		/// <remarks/>
		public CompetitionType Competition {
			get {
				return this.competitionField;
			}
			set {
				this.competitionField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Note")]
		public System.Collections.ObjectModel.Collection<string> Note {
			get {
				return this.noteField;
			}
			set {
				this.noteField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string CompetitionCode {
			get {
				return this.competitionCodeField;
			}
			set {
				this.competitionCodeField = value;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DocumentCode {
			set {
				this.documentCodeField = value;
			}
			get {
				return this.documentCodeField;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DocumentSubcode {
			set {
				this.documentSubcodeField = value;
			}
			get {
				return this.documentSubcodeField;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public DocumentTypeType DocumentType {
			set {
				this.documentTypeField = value;
			}
			get {
				return this.documentTypeField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DocumentSubtype {
			set {
				this.documentSubtypeField = value;
			}
			get {
				return this.documentSubtypeField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Version {
			set {
				this.versionField = value;
			}
			get {
				return this.versionField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ResultStatus")]
		[System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public ResultStatusType _ResultStatus {
			set {
				this.resultStatusField = value;
			}
			get {
				return this.resultStatusField;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public bool _ResultStatusSpecified {
			get {
				return this.resultStatusFieldSpecified;
			}
			set {
				this.resultStatusFieldSpecified = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Language {
			set {
				this.languageField = value;
			}
			get {
				return this.languageField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public FeedFlagType FeedFlag {
			set {
				this.feedFlagField = value;
			}
			get {
				return this.feedFlagField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Date {
			set {
				this.dateField = value;
			}
			get {
				return this.dateField;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Time {
			set {
				this.timeField = value;
			}
			get {
				return this.timeField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string LogicalDate {
			set {
				this.logicalDateField = value;
			}
			get {
				return this.logicalDateField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Source {
			set {
				this.sourceField = value;
			}
			get {
				return this.sourceField;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string CommandParam1 {
			set {
				this.commandParam1Field = value;
			}
			get {
				return this.commandParam1Field;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string CommandParam2 {
			set {
				this.commandParam2Field = value;
			}
			get {
				return this.commandParam2Field;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string CommandParam3 {
			set {
				this.commandParam3Field = value;
			}
			get {
				return this.commandParam3Field;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string CommandParam4 {
			set {
				this.commandParam4Field = value;
			}
			get {
				return this.commandParam4Field;
			}
		}
	
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string CommandParam5 {
			set {
				this.commandParam5Field = value;
			}
			get {
				return this.commandParam5Field;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ResultStatusType? ResultStatus {
			get {
				if (this._ResultStatusSpecified) {
					return this._ResultStatus;
				}
				else {
					return null;
				}
			}
			set {
				if (value.HasValue) {
					this._ResultStatus = value.Value;
					this._ResultStatusSpecified = true;
				}
				else {
					this._ResultStatusSpecified = false;
				}
			}
		}

		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool ShouldSerializeNote() {
			return this.Note != null && this.Note.Count > 0;
		}

	}
}
