/*
 * Error result without data: the constructor clears Data and sets the inherited Error to a
 * CallError with the given message.
 */
using JsonFx.Json;


namespace ZenneNor.AddInCall
{
    public class ErrorResult : BaseResult
    {
        public override object Data
        {
            get;
            set;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="message"></param>
        public ErrorResult(string message)
        {
            Data = null;
            this.Error = new CallError(message);
        }
    }
} // end namespace ZenneNor.AddInCall
