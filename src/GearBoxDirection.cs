/// <summary>
/// Internal enum giving a gear shift direction: up or down.
/// </summary>
internal enum GearBoxDirection
{
    Up, Down
}
