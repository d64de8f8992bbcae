/*
 * Result type whose untyped Data is set entirely by callers.
 */
namespace ZenneNor.AddInCall
{
    public class GetVCARDResult : BaseResult
    {
        public override object Data
        {
            get;
            set;
        }
    }
}
