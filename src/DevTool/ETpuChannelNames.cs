/*
 * Builds display names for the 32 channels of a target from two sources, names on vector-override
 * digital nodes and aliases of waveforms in the waveform window, and turns a channel bitmask into
 * a thread-group label. GetETpuChanNameList fetches both sources once and passes them to the
 * five-argument GetOneETpuChanName for each channel. That method gathers up to four candidate
 * names and hands them to GetBestETpuChannelName, which picks one by fixed priority.
 * GetChannelNumber works the other way: it finds a name's position in the Standard list, then in
 * the Thin list. The label methods only join names from a list the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DevTool
{
   class ETpuChannelNames
   {
      /// <summary>
      /// Standard appends " (Channel N)" to a found name and falls back to "Channel N"; Thin adds
      /// no suffix and falls back to "_chN".
      /// </summary>
      public enum Flavor { Thin, Standard };

      public static List<string> GetETpuChanNameList(int targetIndex, ETpuChannelNames.Flavor flavor)
      {
         List<string> sl = new List<string>();

         // Both lists are fetched once here and shared by all 32 channel lookups, unlike the
         // three-argument overload, which fetches them on every call.
         List<Gasket.DigitalNodeDataHolder> digitalNodeList = Gasket.GetDigitalNodeData(targetIndex);
         List<WaveformWindowButton> waveformWaveList = MainForm.WaveformWindowHandle.GetWaveformNameList(IncludeHiddenWaveforms.Yes);

         // The position of each entry is its channel number; GetChannelNumber relies on this when
         // it maps a name back with IndexOf.
         for (int i = 0; i < 32; i++)
         {
            string tmp = GetOneETpuChanName(targetIndex, i, flavor, digitalNodeList, waveformWaveList);
            sl.Add(tmp);
         }

         return (sl);
      }


      /// <summary>
      /// Given a string (presumably for a channel name), look thru the ETPU channels to see what channel number
      //  we should use.  This 'should' be able to match anything reasonable, ie. PUMP_A, or 'Analog Input 9', or 'Channel 8'
      /// </summary>
      /// <param name="chanName"></param>
      /// <returns></returns>
      public static int GetChannelNumber(int targetIndex, string chanName)
      {
         // Stays -1 when neither list holds an exact, case-sensitive match for chanName.
         int channelNumber = -1;

         List<string> chanNameList = GetETpuChanNameList(targetIndex, Flavor.Standard);
         foreach (string s in chanNameList)
         {
            if (chanName == s)
            {
               // The loop stops at the first match, so if two channels share a name the lower
               // channel number is returned.
               channelNumber = chanNameList.IndexOf(s);
               break;
            }
         }

         // The Thin names are searched only when the Standard search gave no usable number; for
         // example, "PUMP_A (Channel 8)" matches a Standard entry, while "PUMP_A" or "_ch8" can
         // only match a Thin entry.
         if (channelNumber != AshUtil.MinMaxInt(0, channelNumber, 31))
         {
            List<string> chanNameList2 = GetETpuChanNameList(targetIndex, Flavor.Thin);
            foreach (string s in chanNameList2)
            {
               if (chanName == s)
               {
                  channelNumber = chanNameList2.IndexOf(s);
                  break;
               }
            }
         }

         return (channelNumber);
      }



      public static string GetOneETpuChanName(int targetIndex, int eTpuChanNum, ETpuChannelNames.Flavor flavor)
      {
         if (eTpuChanNum != AshUtil.MinMaxInt(0, eTpuChanNum, 31))
         {
            return ("");
         }

         List<Gasket.DigitalNodeDataHolder> digitalNodeList = Gasket.GetDigitalNodeData(targetIndex);
         List<WaveformWindowButton> waveformWaveList = MainForm.WaveformWindowHandle.GetWaveformNameList(IncludeHiddenWaveforms.Yes);

         return (GetOneETpuChanName(targetIndex, eTpuChanNum, flavor, digitalNodeList, waveformWaveList));
      }

      public static string GetOneETpuChanName(int targetIndex, int eTpuChanNum, ETpuChannelNames.Flavor flavor, 
         List<Gasket.DigitalNodeDataHolder> digitalNodeList, List<WaveformWindowButton> waveformWaveList)
      {
         // Let's get the channel name(s) from the scope UI
         //  So, if the scope is setup for a pin named 'LED input CH1/PB0/Channel 0' we could 
         //  the pin name of 'LED input CH1' for the scope name

         string inputPinNameFromScope = "";
         string outputPinNameFromScope = "";
         string inputPinNameFromVectorFile = "";
         string outputPinNameFromVectorFile = "";


         // Input node numbers equal the channel number and output nodes are offset by 32, so
         // channel 5 pairs input node 5 with output node 37.
         NODE_NUM input = (NODE_NUM)(0 + eTpuChanNum);
         NODE_NUM output = (NODE_NUM)(0 + eTpuChanNum + 32);

         // Look thru the Vector Table (if one exists) to get the Name(s) of the pin(s)
         foreach (Gasket.DigitalNodeDataHolder dndh in digitalNodeList)
         {
            NODE_NUM tmpChan = dndh.NodeNum;

            // Only vector-override entries supply names; if several entries name the same node,
            // the last one in the list wins.
            if (dndh.IsVectorOverride == true)
            {
               if (tmpChan == input)
               {
                  inputPinNameFromVectorFile = dndh.Name;
               }
               else if (tmpChan == output)
               {
                  outputPinNameFromVectorFile = dndh.Name;
               }
            }
         }

         // Look thru the Scope to get the Name(s) of the pin(s)
         //  Note that if the input name is Default, and the output signal matches, we'll use the scope output name
         WaveformWindow ww = MainForm.WaveformWindowHandle;
         bool foundNonDefaultInput = false;
         bool foundNonDefaultOutput = false;


         // A waveform qualifies only if it is digital, not a variable, belongs to this target, and
         // has an alias that differs from its RawName, so a trace that was never renamed never
         // supplies a name.
         foreach (WaveformWindowButton wwb in waveformWaveList)
         {
            // Sometimes, the analog nodes show up very strange 
            if (wwb.IsVariable == false &&
                wwb.IsAnalog == false &&
                wwb.TargetIndex == targetIndex &&
                AshUtil.IsValidStr(wwb.GetAlias()) && wwb.RawName != wwb.GetAlias())   // We don't want to assign anything to pinNames that are equivalent to RawName (which are always /immutable/)
            {
               NODE_NUM enh = (NODE_NUM)wwb.GetNodeNum();

               if (enh == input)
               {
                  // The first qualifying waveform for a node wins and later ones are ignored. A
                  // hidden waveform still supplies the name, but it does not count as non-default.
                  if (AshUtil.IsValidStr(inputPinNameFromScope) == false)
                  {
                     inputPinNameFromScope = wwb.GetAlias();
                     foundNonDefaultInput = ww.IsHidden(wwb) ? false : true;
                  }
               }
               else if (enh == output)
               {
                  if (AshUtil.IsValidStr(outputPinNameFromScope) == false)
                  {
                     outputPinNameFromScope = wwb.GetAlias();
                     foundNonDefaultOutput = ww.IsHidden(wwb) ? false : true;
                  }
               }
            }
         }

         // When the input name came only from a hidden waveform, or was not found, and a visible
         // output alias exists, the input name is cleared so the output alias takes priority. For
         // example, a hidden input "IN_A" and a visible output "OUT_B" give "OUT_B (Channel n)".
         if (foundNonDefaultInput == false & foundNonDefaultOutput == true)
         {
            inputPinNameFromScope = "";
         }

         return (GetBestETpuChannelName(eTpuChanNum, flavor, inputPinNameFromScope, inputPinNameFromVectorFile, outputPinNameFromScope, outputPinNameFromVectorFile));
      }




      private static string GetBestETpuChannelName(int eTpuChanNum, ETpuChannelNames.Flavor flavor, string inputPinNameFromScope,
         string inputPinNameFromVectorFile, string outputPinNameFromScope, string outputPinNameFromVectorFile)
      {
         // Figure out the best name for this PIN
         string retVal;
         string channelNumForm = "";
         if (flavor == ETpuChannelNames.Flavor.Standard)
         {
            channelNumForm = " (Channel " + eTpuChanNum.ToString() + ")";
         }

         // The priority is scope input, then scope output, then vector input, then vector output,
         // then a generated name. Channel 3 with no names found gives "Channel 3" in Standard and
         // "_ch3" in Thin.
         if (AshUtil.IsValidStr(inputPinNameFromScope))
         {
            retVal = inputPinNameFromScope + channelNumForm;
         }
         else if (AshUtil.IsValidStr(outputPinNameFromScope))
         {
            retVal = outputPinNameFromScope + channelNumForm;
         }
         else if (AshUtil.IsValidStr(inputPinNameFromVectorFile))
         {
            retVal = inputPinNameFromVectorFile + channelNumForm;
         }
         else if (AshUtil.IsValidStr(outputPinNameFromVectorFile))
         {
            retVal = outputPinNameFromVectorFile + channelNumForm;
         }
         else
         {
            retVal = flavor == ETpuChannelNames.Flavor.Thin ? "_ch" + eTpuChanNum.ToString() : "Channel " + eTpuChanNum.ToString();
         }

         return (retVal);
      }




      public static string MakeThreadGroupBtnText(THREAD_GROUP tg, List<string> chanNameList, uint mask)
      {
         return (MakeThreadGroupText(tg, chanNameList, mask));
      }

      public static string MakeThreadGroupTooltipText(THREAD_GROUP tg, List<string> chanNameList, uint mask)
      {
         return (MakeThreadGroupText(tg, chanNameList, mask) + Environment.NewLine + "Signal is high when any of the channels in this group of channels is active");
      }

      private static string MakeThreadGroupText(THREAD_GROUP tg, List<string> chanNameList, uint mask)
      {
         string tmp = "";

         // A mask with every bit set for a 32-entry list, or the low 16 bits for a 16-entry list,
         // is shortened to _ALL_CHANNELS_ instead of listing each name.
         if ((chanNameList.Count == 32 && mask == 0xFFFFFFFF) || 
             (chanNameList.Count == 16 && mask == 0xFFFF))
         {
            tmp = "_ALL_CHANNELS_";
         }
         else if (mask == 0)
         {
            tmp = "_NO_CHANNELS_";
         }
         else
         {
            bool firstTime = true;
            // Each set bit i below the list length adds trimmed name i, separated by commas; mask
            // 0x5 with names "A", "B", "C" gives "A, C". Bits at or above the list length are
            // never looked at.
            for (int i = 0; i < chanNameList.Count; i++)
            {
               if (((long)mask & (1 << i)) != 0)
               {
                  if (firstTime == false)
                  {
                     tmp += ", ";
                  }
                  firstTime = false;
                  tmp += chanNameList[i].Trim(); ;
               }
            }
         }

         string threadGroupStr;
         // Any THREAD_GROUP value outside A through H is labelled "INVALID ???" instead of
         // throwing.
         switch (tg)
         {
            case THREAD_GROUP.THREAD_GROUP_H:   threadGroupStr = "Thread Group H";  break;
            case THREAD_GROUP.THREAD_GROUP_G:   threadGroupStr = "Thread Group G";  break;
            case THREAD_GROUP.THREAD_GROUP_F:   threadGroupStr = "Thread Group F";  break;
            case THREAD_GROUP.THREAD_GROUP_E:   threadGroupStr = "Thread Group E";  break;
            case THREAD_GROUP.THREAD_GROUP_D:   threadGroupStr = "Thread Group D";  break;
            case THREAD_GROUP.THREAD_GROUP_C:   threadGroupStr = "Thread Group C";  break;
            case THREAD_GROUP.THREAD_GROUP_B:   threadGroupStr = "Thread Group B";  break;
            case THREAD_GROUP.THREAD_GROUP_A:   threadGroupStr = "Thread Group A";  break;
            default:                            threadGroupStr = "INVALID ???";     break;
         }


         // The result has the form "Thread Group A : A, C"; the tooltip variant adds a second line
         // to this same text.
         string btnText = threadGroupStr + " : " + tmp;
         return (btnText);
      }




   }
}
