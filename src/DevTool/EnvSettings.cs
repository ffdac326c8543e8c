/*
 * Environment-level choices. EtpuAsmSyntax gives the option indexes of the eTPU assembler syntax
 * setting ("Assemble using 'Legacy' syntax", "Assemble using 'BELREZA' syntax") that the
 * -SyntaxETpuAsm command-line override sets on every target.
 */
namespace DevTool
{
    static class EnvSettings
    {
        public enum EtpuAsmSyntax
        {
            EAS_IS_TECGRAF,
            EAS_IS_BELREZA,
        }
    }
}
