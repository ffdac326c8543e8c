/*
 * Lists whether a symbol's type is plain, a pointer or an array.
 */
using System.Windows.Forms;

public enum GasketSymbolTypeModifier
{
    GSTM_None,
    GSTM_Pointer,
    GSTM_Array,
}
