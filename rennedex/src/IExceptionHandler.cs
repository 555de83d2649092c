/*
 * Declares a single-method contract that receives an exception object to handle.
 */
namespace rennedex
{
    public interface IExceptionHandler
    {
        void StdException(System.Exception ex);
    }
}
