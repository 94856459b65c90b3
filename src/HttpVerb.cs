/// <summary>
/// Names four HTTP methods with fixed values 0 to 3.
/// </summary>
public enum HttpVerb
{
    GET = 0,
    POST = 1,
    PUT = 2,
    DELETE = 3
}
