/*
 * Declares a two-value result enum where GPF_PASS is 0 and GPF_FAIL is 1.
 */
namespace Ralrelio.Common.EthCore
{
    internal enum GasketPassFail
    {
        GPF_PASS,
        GPF_FAIL
    }
}
