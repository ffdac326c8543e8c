/*
 * Mutable symbol record struct; a copy shares its three Lists with the source, and default leaves
 * them null.
 */
using System.Collections.Generic;

namespace DevTool
{
	struct SymbolData
	{
		public string name;
		public string baseName;
		public string value;
		public string type;
		public string addr;
		public bool canExpand;
		public bool isChanVar;
		public List<string> enumLit;
		public List<int> enumLitVal;
		public List<int> childIndexList;
	}
}
