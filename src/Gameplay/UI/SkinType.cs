/// <summary>
/// Skin categories; Premium is the only value.
/// </summary>
public enum SkinType
{
    Premium
}
