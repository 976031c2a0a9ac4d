/// <summary>
/// A Program whose constructor then replaces title, map and battle with new instances.
/// </summary>
class Reset : Program
{
    public Reset()
    {
        mTitle = new Title();
        mMap = new Map();
        mBattle = new Battle();
    }
}
