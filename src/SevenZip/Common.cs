/*
 * Two exception types whose only content is a fixed message: "Data Error" or "Invalid Parameter".
 */
namespace SevenZip
{
    class DataErrorException : System.ApplicationException
    {
        public DataErrorException() : base("Data Error") { }
    }

    class InvalidParamException : System.ApplicationException
    {
        public InvalidParamException() : base("Invalid Parameter") { }
    }
}
