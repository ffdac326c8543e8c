/*
 * Holds one search-path entry: a target name fixed by the constructor, plus a directory, a search
 * order and a project flag, which setters can change later.
 */
namespace DevTool
{
	public class SearchPath
	{
		public SearchPath(string targetNameStr, string dirStr, int searchOrder, bool isProject)
		{
			this._targetNameStr = targetNameStr;
			this._pathStr = dirStr;
			this._searchOrder = searchOrder;
            this._isProject = isProject;
		}

		/// <summary>
		/// Returns only the directory, so a list control that shows these entries displays the path
		/// and not the target name or the order.
		/// </summary>
		public override string ToString()
		{
			return this._pathStr;
		}

		public string GetTargetName()
		{
			return this._targetNameStr;
		}

        public string GetPath()
		{
			return this._pathStr;
		}

        public void SetPath(string pathString)
        {
            this._pathStr = pathString;
        }

        public bool IsProject()
        {
            return this._isProject;
        }

        public void SetProject(bool isProject)
        {
            this._isProject = isProject;
        }

		public int GetSearchOrder()
		{
			return this._searchOrder;
		}

		public void SetSearchOrder(int searchOrder)
		{
			this._searchOrder = searchOrder;
		}

		private string _targetNameStr;
		private string _pathStr;
		private int _searchOrder;
        private bool _isProject;
	}
}
