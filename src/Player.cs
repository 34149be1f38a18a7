/// <summary>
/// Declares an empty class: no fields, methods or behaviour of its own.
/// </summary>
public class Player
{
}
