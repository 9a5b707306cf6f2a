/// <summary>
/// Internal enum for a steering side, left or right.
/// </summary>
internal enum SteeringDirection
{
    Left, Right
}
