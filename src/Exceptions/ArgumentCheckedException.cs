/*
 * Signals values outside the 128-bit types' range. The overloads that take a parameter name use
 * that name as Message and wrap the range text as InnerException.
 */
namespace velrotro.Exceptions;

public class ArgumentCheckedException : Exception
{
    public ArgumentCheckedException() : base("Value was either too large or too small for a UI128 / I128!") { }
    public ArgumentCheckedException(string paramnname) : base(paramnname, new Exception("Value was either too large or too small for a UI128 / I128!")) { }
    public ArgumentCheckedException(string paramnname, string message) : base(paramnname, new Exception(message)) { }
}
