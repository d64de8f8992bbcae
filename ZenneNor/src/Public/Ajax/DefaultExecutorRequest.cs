/*
 * Gives every derived request class one shared static Executor instance.
 */
namespace ZenneNor.Public.Ajax
{
    public abstract class DefaultExecutorRequest
    {
        #region Private
        protected static Executor DefaultExecutor = new Executor();
        #endregion
    }
}
