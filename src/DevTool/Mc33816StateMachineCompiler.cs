using System.Collections.Generic;
using System.IO;

namespace DevTool
{
   public class Mc33816StateMachineCompiler
   {
      private StateMachine _sm;
      private FileName _fileName = new FileName();
      private FileName _outputFileName = new FileName();
      private FileName _debugFileName = new FileName();

      List<StateWaitTableConfig> _stateWaitTableConfigList = new List<StateWaitTableConfig>();

      // this grid defines the mapping from the number of exits in one state's exit clause and the corresponding
      //  WAIT_TABLE entry(s) used to configure the proper transition to next state(s)
      private int[,] _rowMapping = new int[,] {  {3,0,0,0,0},
                                                 {1,5,0,0,0}, 
                                                 {1,3,5,0,0}, 
                                                 {1,2,3,5,0}, 
                                                 {1,2,3,4,5} };



      public Mc33816StateMachineCompiler(FileName fileName, FileName autoPath, FileName debugPath)
      {
         if (autoPath == null)
         {
            autoPath = new FileName(System.Environment.CurrentDirectory + "\\");
         }

         if (debugPath == null)
         {
            debugPath = new FileName(System.Environment.CurrentDirectory + "\\");
         }

         _fileName.Open(fileName.Read());

         // Set up the _outputFileName
         FileName dstName = new FileName(fileName.Read());
         dstName.StripToFile();
         _outputFileName.Open(autoPath.Read() + "\\");
         _outputFileName.MakeNewFilename(_outputFileName, dstName.Read());
         _outputFileName.MakeNewExtension(_outputFileName, "def");
         _outputFileName.AddToName(_outputFileName, "_auto");

         // delete any pre-existing file at _outputFileName
         try
         {
            FileInfo fi = new FileInfo(_outputFileName.Read());
            fi.Delete();
         }
         catch
         {
            // intentionally do nothing here.  This implies the file didn't exist to begin with, which is fine
         }



         // Set up the _debugFileName
         _debugFileName.Open(debugPath.Read() + "\\");
         _debugFileName.MakeNewFilename(_debugFileName, dstName.Read());
         _debugFileName.MakeNewExtension(_debugFileName, "SmDebug");

         // delete any pre-existing file at _debugFileName
         try
         {
            FileInfo fi = new FileInfo(_debugFileName.Read());
            fi.Delete();
         }
         catch
         {
            // intentionally do nothing here.  This implies the file didn't exist to begin with, which is fine
         }

      }


      public PASSFAIL Build(StateMachine sm)
      {
         _sm = sm;
         PASSFAIL result = PASSFAIL.PASS;

         // Here's how we process our Jump nodes:...  Pseudeo code is below
         // 1) begin at first (or only) root node
         //    !!  layout this node in the WAIT table
         // 2) traverse all the TRANSITIONS of this state
         // 3) if the state that this transition points to hasn't been laid out already, select it as the next current state

         // first find the state that has no parents.  This is the first state we will configure
         State currentState = null;
         if (_sm._stateList.Count > 0)
         {
            currentState = _sm._stateList[0];
         }

         // Rather than wait to process whatever the first state is,
         //  we instead look for a state that doesn't have any parent states
         foreach (State s in _sm._stateList)
         {
            List<State> tmpParents;
            _sm.GetParentStates(s, out tmpParents);
            if (tmpParents.Count == 0)
            {
               currentState = s;
               break;
            }
         }

         while (currentState != null && result == PASSFAIL.PASS)
         {
            result = ProcessOneState(currentState);

            // generate a list of destination states and then traverse said list looking for a 'next state'
            if (result == PASSFAIL.PASS)
            {
               // see if there are any nodes to which we transition that haven't been laid out in the WAIT table already
               State handleState = currentState;
               currentState = null;

               // only look at entries in the Transition list
               foreach (Transition t in handleState._transitionList)
               {
                  if (HasStateBeenConfigured(t.DstState) == false)
                  {
                     currentState = t.DstState;
                     break;
                  }
               }

               // if there are no more transitions to new states that we can configure (to be processed),
               //  continue on with states that do not have any transitions into them from another state.  This is for setting up the 
               //  pre-roll, or other branches of the state machine that are not branched to from any other state
               if (currentState == null)
               {
                  foreach (State s in _sm._stateList)
                  {
                     if (HasStateBeenConfigured(s) == false)
                     {
                        currentState = s;
                        break;
                     }
                  }
               }

            }

         }

         if (result == PASSFAIL.PASS)
         {
            result = OutputAutoGeneratedCode();
         }

         // Provide feedback to the user about compilation status
         FileName inFileName = new FileName(_fileName.Read());
         inFileName.StripToFile();
         FileName outFileName = new FileName(inFileName.Read());
         outFileName.AddToName(outFileName, "_auto");
         outFileName.MakeNewExtension(outFileName, "def");
         string msg = result == PASSFAIL.PASS ? "Success : " : "Failure : ";
         OutputWindow.OutputLines("SMC  " + msg + inFileName.Read() + " --> " + outFileName.Read());

         return (result);
      }



      private PASSFAIL ProcessOneState(State s)
      {
         StateWaitTableConfig thisState = new StateWaitTableConfig();
         thisState._s = s;
         int masterCount = s._transitionList.Count;
         int masterIndex = 0;

         // its getting past this point.  so, all of the states up to this one have been validated and a table has been created
         //   for state we're working with, 's', setup the new WAIT table entries and put this one into the table
         foreach (Transition t in s._transitionList)
         {
            int thisRow;
            if (t.MasterConditional == Conditional.jump_state)
            {
               if (s._transitionList.Count > 1)
               {
                  OutputWindow.OutputLines("ERROR: a jump_true transition cannot be combined with any other transitions");
                  return (PASSFAIL.FAIL);
               }
               thisRow = -1;     // any value less than zero here is interpreted as a JUMP_TAKEN with no WAIT
                                 //    the code this applies to is less uniform (ie. special-cased) than we'd like too
            }
            else
            {
               thisRow = _rowMapping[masterCount - 1, masterIndex];
            }

            thisState._rowList.Add(thisRow);
            thisState._condList.Add(t.MasterConditional);
            thisState._destList.Add(t.DstState);
            masterIndex++;
         }

         _stateWaitTableConfigList.Add(thisState);

         return (PASSFAIL.PASS);
      }


      private bool HasStateBeenConfigured(State s)
      {
         bool retVal = false;

         foreach(StateWaitTableConfig swtc in _stateWaitTableConfigList)
         {
            if (swtc._s == s)
            {
               retVal = true;
               break;
            }
         }

         return(retVal);
      }


      private StateWaitTableConfig GetStateWaitTableConfig(State s)
      {
         StateWaitTableConfig retVal = null;

         foreach(StateWaitTableConfig swtc in _stateWaitTableConfigList)
         {
            if (swtc._s == s)
            {
               retVal = swtc;
               break;
            }
         }

         return(retVal);
      }


      private PASSFAIL OutputAutoGeneratedCode()
      {
         PASSFAIL result = PASSFAIL.PASS;
         FileInfo fi = new FileInfo(_outputFileName.Read());
         fi.Delete();
         StreamWriter sw = fi.AppendText();
         FileName outputFileName = new FileName();
         outputFileName.Open(_outputFileName.Read());
         outputFileName.StripToFile();
         outputFileName.RemoveExtension(outputFileName);
         string outputFileNameStr = outputFileName.Read();
         string pscFileContents = "";

         // try to read the .psc file contents so that we can see what the 
         //   line number/file line number is in the final output
         FileName tmpFn = new FileName();
         tmpFn.Open(_fileName.Read());
         tmpFn.MakeNewExtension(tmpFn, "psc");
         if (tmpFn.IsExist == true)
         {
            FileInfo tmpFi = new FileInfo(tmpFn.Read());
            StreamReader tmpSr = tmpFi.OpenText();
            pscFileContents = tmpSr.ReadToEnd();
            tmpSr.Close();
         }
         else
         {
            sw.Close();
            Gasket.Error(string.Format("Unable to Compile state machine  '{0}' because file  '{1}'  does not exist", _fileName.Read(), tmpFn.Read()));
            return (PASSFAIL.FAIL);
         }



         // Collect the debugFileContent too
         fi = new FileInfo(_debugFileName.Read());
         fi.Delete();
         StreamWriter debugSw = new StreamWriter(fi.FullName);
         FileName tmpRelativePathFileName = new FileName(_fileName.Read());
         tmpRelativePathFileName.MakeAbsolutePath();
         tmpRelativePathFileName.MakeRelativePath(_debugFileName, tmpRelativePathFileName);
         debugSw.WriteLine("{0}", tmpRelativePathFileName.Read());



         try
         {
            sw.WriteLine("// This file is automatically generated by BELREZA Inc.'s State Machine Compiler");
            sw.WriteLine("// It provides needed information for the assembler");
            sw.WriteLine("//    !!!   DO NOT EDIT THIS FILE   !!!");
            sw.WriteLine("// (c) BELREZA, Inc. 2014");
            sw.WriteLine("");
            sw.WriteLine("#ifndef __{0}_def", outputFileNameStr);
            sw.WriteLine("#define __{0}_def", outputFileNameStr);
            sw.WriteLine("");


            // write out all the WAIT_TABLE configurations that user defined and that we orignally generated
            foreach (StateWaitTableConfig swtc in _stateWaitTableConfigList)
            {
               sw.WriteLine("#define AUTOGEN_{0}_STATE_EPILOGUE \\", swtc._s._name);
               string pattern = "";
               string strSearchKey = string.Format("AUTOGEN_{0}_STATE_EPILOGUE", swtc._s._name);
               for (int i = 0; i < swtc._rowList.Count; i++)
               {
                  if (swtc._rowList[i] == -1)
                  {
                     sw.WriteLine("                    JUMP {0} jr1; \\", swtc._destList[i]._name);
                  }
                  else
                  {
                     // see if the thread we want to transition to has an equivalent compare for the row that we want to process
                     // for now, hard code in the fact that the first thread defined is the thread we want

                     // Additional note; after 2014-12-08...  we won't acually use this functionality.  Until we provide a UI where 
                     //  the user can select the configuration file to use for a specific thread group, we'll roll with a list of 'extras'
                     //  that we specify thru the DevTool
                     bool foundParallelProgramFlow = true;
                     List<State> parentStates;
                     _sm.GetParentStates(swtc._s, out parentStates);

                     if (parentStates.Count == 0)
                     {
                        foundParallelProgramFlow = false;
                     }
                     else
                     {
                        // what we're doing under xis condition is...
                        //  for each of the parent states, check to see if they're a 'jump' state
                        //   if they are a 'jump' state, add all of THEIR parents to the list o
                        //   'parentStates' and remove the parent that said to 'jump' from the list
                        List<State> jumpStatesAdded = new List<State>();
                        List<State> jumpStatesRemoved = new List<State>();
                        foreach (State s in parentStates)
                        {
                           if (s._transitionList.Count == 1 && s._transitionList[0].MasterConditional == Conditional.jump_state)
                           {
                              List<State> tmpParents;
                              _sm.GetParentStates(s, out tmpParents);
                              foreach (State p in tmpParents)
                              {
                                 jumpStatesAdded.Add(p);
                              }

                              if (jumpStatesAdded.Count != 0)
                              {
                                 jumpStatesRemoved.Add(s);
                              }
                           }
                        }

                        // now take the added/removed lists and make the corrections to the parents list 'parentStates'
                        foreach (State s in jumpStatesAdded)
                        {
                           parentStates.Add(s);
                        }
                        foreach (State s in jumpStatesRemoved)
                        {
                           parentStates.Remove(s);
                        }
                     }


                     foreach (State s in parentStates)
                     {
                        StateWaitTableConfig swtc2 = GetStateWaitTableConfig(s);

                        bool foundMatch = false;
                        for (int j = 0; j < swtc2._rowList.Count; j++)
                        {
                           if (swtc2._rowList[j] == swtc._rowList[i] &&
                               swtc2._condList[j] == swtc._condList[i] &&
                               swtc2._destList[j] == swtc._destList[i])
                           {
                              // we don't want to write in a CREATE_WAIT_ENTRY because it will be taken care of in 
                              //  the respective thread
                              foundMatch = true;
                              break;
                           }
                        }

                        if (foundMatch == false)
                        {
                           foundParallelProgramFlow = false;
                           break;
                        }
                     }

                     if (foundParallelProgramFlow == false)
                     {
                        sw.WriteLine("                    CREATE_WAIT_ENTRY {0} jr1 {1} row{2}; \\", swtc._destList[i]._name, swtc._condList[i].ToString(), swtc._rowList[i].ToString());
                     }

                     pattern += swtc._rowList[i].ToString();
                  }
               }

               if (pattern != "")
               {
                  sw.WriteLine("                    wait row{0};", pattern);
               }

               sw.WriteLine("");


               // write in the debugFile data
               string[] fetchString = new string[] { strSearchKey };
               int lineCount = pscFileContents.Split(fetchString, System.StringSplitOptions.None)[0].Split('\n').Length;
               debugSw.WriteLine("{0},{1}", swtc._s._name, lineCount);
            }

            sw.WriteLine("");
            sw.WriteLine("#endif // __{0}_def", outputFileNameStr);
         }
         catch
         {
            result = PASSFAIL.FAIL;
         }

         sw.Close();
         debugSw.Close();
         return (result);
      }











      /// <summary>
      /// This class defines one state's transition exit criteria.
      /// 
      /// A state is able to have two full sets of transition exit criteria;
      ///     1) One exit criteria to be sued when the PTS dwell time has expired
      ///     2) One exit criteria to be used when the PTS has not expired
      /// Is the way it was previously;  Now, we're going to pass the autoRow value in as a MEMBER, not as an array OF data
      /// </summary>
      private class StateWaitTableConfig
      {
         public State _s;
         public List<int> _rowList = new List<int>();
         public List<Conditional> _condList = new List<Conditional>();
         public List<State> _destList = new List<State>();
      }


   }
}
