/*
 * Map maker context view; it adds nothing to ContextView_Common.
 */
namespace MiroLor.Blitz.MapMaker
{
    public class ContextView_MapMaker : ContextView_Common
    {
    }
}
