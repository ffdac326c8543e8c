/*
 * Holds one topic and its script commands, which start with the command given to the constructor
 * and grow through AddScriptCommand. IsAllCovered checks them against a list of passing commands.
 */
using System;
using System.Collections.Generic;

namespace DevTool
{
    public class ScriptTopicGroup
    {
        private String _topicStr;
        public String TopicStr
        {
            get
            {
                return _topicStr;
            }
        }
        
        public List<string> ScriptCmdList
        {
            get
            {
                return _scriptCmdList;
            }
        }

        private List<string> _scriptCmdList = new List<string>();

        public ScriptTopicGroup(String topicStr, String scriptCmdStr)
        {
            _topicStr = topicStr;
            _scriptCmdList.Add(scriptCmdStr);
        }

        public void AddScriptCommand(String scriptCmdStr)
        {
            _scriptCmdList.Add(scriptCmdStr);
        }


        /// <summary>
        /// Returns true only when every held command, duplicates included, appears in passingCmds.
        /// It keeps scanning after a miss.
        /// </summary>
        public bool IsAllCovered(List<string> passingCmds)
        {
            bool allOK=true;
            foreach (var item in _scriptCmdList)
            {
                if (!passingCmds.Contains(item))
                    allOK=false;
            }
            return allOK;
        }


        public override string ToString()
        {
            string scriptCmds="";
            foreach (var item in _scriptCmdList)
            {
                // Each command is followed by a comma, so commands a and b give "CMDS: a,b," with
                // a trailing comma.
                scriptCmds += item.ToString()+",";
            }
            return "TOPIC="+TopicStr + ",   CMDS: "+scriptCmds;
        }
    }
}
