/*
 * Owns one recent-breakpoint list; BkpntTabPage.Reset shares this list object and edits it in
 * place.
 */
using System.Collections.Generic;

namespace DevTool {
  public class BkpntMru {
    public List<Breakpoint> MruList {
      get { return _mruList; }
    }

    readonly List<Breakpoint> _mruList = new List<Breakpoint>();
  }
}
