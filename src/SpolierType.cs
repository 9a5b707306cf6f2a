/// <summary>
/// Names which spoiler applies: one, two, three, or None.
/// </summary>
public enum SpolierType {
    One,
    Two,
    Three,
    None,
}
