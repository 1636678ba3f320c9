/// <summary>
/// VIP詳細
/// </summary>
[System.Serializable]
public class VIPDetail
{
    /// <summary>
    /// Stores the level; the property names differ from the backing fields, so level is kept in id,
    /// money in type and taskDescribe in describe.
    /// </summary>
    private string id;
    private string type;
    private string describe;
    private VIPItem3[] items;



    /// <summary>
    /// コンストラクタ
    /// </summary>
    public VIPDetail( string level, string money, string taskDescribe, VIPItem3[] items ) {
        id = level;
        type = money;
        describe = taskDescribe;
        this.items = items;
    }

    /// <summary>
    /// Leaves every field null, so a page reading this entry needs the properties set first.
    /// </summary>
    public VIPDetail()
    {
    }
    public string level
    {
        get { return id; }
        set { id = value; }
    }
    public string money
    {
        get { return type; }
        set { type = value; }
    }
    public string taskDescribe
    {
        get { return describe; }
        set { describe = value; }
    }
    /// <summary>
    /// The page reads slot 0 as the coin reward, slot 1 as the medicine reward and slot 2 as the
    /// card reward.
    /// </summary>
    public VIPItem3[] VIPItems
    {
        get { return items; }
        set { items = value; }
    }
}

/// <summary>
/// VIPアイテム
/// </summary>
[System.Serializable]
public class VIPItem3
{
    private string id;
    /// <summary>
    /// Backs num; the ID, num and Describe properties map to id, type and describe.
    /// </summary>
    private string type;
    private string describe;
    private int rar;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public VIPItem3( string ID, string num, string Describe, int rarity )
    {
        id = ID;
        type = num;
        describe = Describe;
        rar = rarity;
    }

    public VIPItem3()
    {
    }
    public string ID
    {
        get { return id; }
        set { id = value; }
    }
    public string num
    {
        get { return type; }
        set { type = value; }
    }
    public string Describe
    {
        get { return describe; }
        set { describe = value; }
    }
    /// <summary>
    /// The page maps 1 to 7 onto N, N+, R, R+, SR, SR+ and SSR; any other value shows "none".
    /// </summary>
    public int rarity {
        get { return rar; }
        set { rar = value; }
    }
}
