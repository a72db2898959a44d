namespace Licensing.Zaltavex;

/// <summary>
/// Represents the result of an operation, which represents a success case with the given data or an error case
/// </summary>
/// <typeparam name="TSuccess">Success case data type</typeparam>
/// <typeparam name="TError">Error case data type</typeparam>
public abstract class Result<TSuccess, TError>
{
    /// <summary>
    /// Creates a successful result instance with the given data
    /// </summary>
    /// <param name="data">Success data</param>
    /// <returns></returns>
    public static SuccessResult<TSuccess, TError> Success(TSuccess data) => new SuccessResult<TSuccess, TError>(data);
    
    /// <summary>
    /// Creates an error result instance with the given error data
    /// </summary>
    /// <param name="error">Error data</param>
    /// <returns></returns>
    public static ErrorResult<TSuccess, TError> Error(TError error) => new ErrorResult<TSuccess, TError>(error);
    
    /// <summary>
    /// Determines whether the result represents a success case or not
    /// </summary>
    public abstract bool IsSuccess { get; }
    
    /// <summary>
    /// Determines whether the result represents an error case or not.
    /// </summary>
    public abstract bool IsError { get; }
}

/// <summary>
/// A success result instance - represents an operation that returns success data
/// </summary>
/// <typeparam name="TSuccess"></typeparam>
/// <typeparam name="TError"></typeparam>
public class SuccessResult<TSuccess, TError> : Result<TSuccess, TError> 
{
    public override bool IsSuccess => true;
    public override bool IsError => false;
    
    /// <summary>
    /// Success data of the operation
    /// </summary>
    public TSuccess Value { get; }
    
    public SuccessResult(TSuccess value)
    {
        Value = value;
    }
}

/// <summary>
/// An error result instance - represents an operation that returns error data
/// </summary>
/// <typeparam name="TSuccess"></typeparam>
/// <typeparam name="TError"></typeparam>
public class ErrorResult<TSuccess, TError> : Result<TSuccess, TError>
{
    public override bool IsSuccess => false;
    public override bool IsError => true;
    
    /// <summary>
    /// Error data of the operation
    /// </summary>
    public TError Error { get; }
    
    public ErrorResult(TError error)
    {
        Error = error;
    }
}
