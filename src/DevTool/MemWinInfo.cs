/*
 * Adapts one memory window to the tab-page interface by forwarding close, refresh, font and
 * settings requests to it, and by moving its settings to and from the project file. Saving writes
 * the target name, data format, current view and each bookmark under the window's element.
 * Restoring reads only the nested bookmark elements and hands each one to the window, skipping any
 * other child elements.
 */
using System.Xml;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// A wrapper for a single MemoryWindow.
    /// </summary>
    public class MemWinInfo : TabPageInfo
    {
        private MemoryWindow _memoryWindow;

        public MemoryWindow GetMemoryWindow()
        {
            return _memoryWindow;
        }

        public MemWinInfo(MemoryWindow memWin, TabControl tabControl)
            : base(memWin, TabPageMgr.TabType.MemoryWindow, tabControl)
        {
            _memoryWindow = memWin;
        }

        public override void Close()
        {
            // The window's own cleanup runs before the base tab-page cleanup.
            _memoryWindow.Cleanup();
            Cleanup();
        }

        public override void Refresh(RefreshType refreshType)
        {
            int ignoreThis;
            // The count returned through the out parameter is not used here.
            _memoryWindow.UpdateFromMemory(out ignoreThis);
            // The memory view is always re-read, but the window is started in simulation only for
            // a Starting refresh.
            if (refreshType == RefreshType.Starting)
            {
                _memoryWindow.StartSim();
            }
        }

        public override void ChangeFont()
        {
            _memoryWindow.ChangeFont();
        }

        public override void OpenSettingsDialog()
        {
            _memoryWindow.OpenSettingsDialog();
        }

        #region Project save/restore

        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            if (xmlType == XmlType.Project)
            {
                int iTarget = _memoryWindow.TargetIndex;
                string strTarget = null;
                GasketTargetType gasketTargetType = GasketTargetType.GTT_INVALID;
                // The target attribute is written only when the target index resolves without
                // error. It comes before any child element, because XmlTextWriter accepts
                // attributes only while the start tag is still open.
                if (Gasket.GetTarget(iTarget, ref strTarget, ref gasketTargetType) == PASSFAIL.PASS)
                {
                    writer.WriteAttributeString("target", strTarget);
                }
                ProjectFile.SaveXmlInt(writer, "fc", _memoryWindow.FunctionCode);
                ProjectFile.SaveXmlUint(writer, "bpd", _memoryWindow.BytesPerData);
                ProjectFile.SaveXmlUint(writer, "bpa", _memoryWindow.BytesPerAddress);
                ProjectFile.SaveXmlNonDefaultBool(writer, "text_on", _memoryWindow.IsTextOn, false);

                MemoryView view = _memoryWindow.GetView();
                if (view != null)
                {
                    view.SaveXml(writer);
                }
                // Each bookmark gets its own bookmark element, which is the only child name that
                // RestoreProject reads back.
                foreach (MemoryView bookmark in _memoryWindow.Bookmarksx)
                {
                    writer.WriteStartElement("bookmark");
                    bookmark.SaveXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            if (xmlType == XmlType.Project)
            {
                reader.MoveToContent();
                // A self-closing element has no end tag, so reading past it leaves the reader on
                // the next sibling.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return; // There's a <MemoryWindow> element, but nothing inside. Just return.
                }

                reader.Read(); // Step into main element
                while (!reader.EOF)
                {
                    if (reader.IsStartElement())
                    {
                        if (reader.Name == "bookmark")
                        {
                            // The view is built from the reader while it is still positioned on
                            // the bookmark start element.
                            MemoryView view = new MemoryView(reader);
                            _memoryWindow.AddBookmark(view);
                        }
                        // Skip moves past the whole current element, so unrecognised children and
                        // their contents are ignored.
                        reader.Skip();
                    }
                    else
                    {
                        // IsStartElement has already moved past whitespace and comments, so this
                        // branch reaches the enclosing end tag. Reading consumes that tag before
                        // returning.
                        reader.Read();
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
