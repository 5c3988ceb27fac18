using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	public enum bioHighlightsTypeType {
		
		ATH,
		
		COA,
		
		OFF,
	}
}
