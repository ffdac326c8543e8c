/* Stand-in for the CPU32 simulator link script that ships beside DevTool.exe (Lib/link_cpu32_sim.ld);
   the m68k-coff-gcc stand-in only checks that it is there. */
