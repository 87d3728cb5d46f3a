//int型でidを入力で施設関連の情報を調べその他の関数に利用する
public class GetFacilityInfoInFacilityId
{
    /// <summary>
    /// Built from a FacilityList number; the facility is matched to ItemList by member name, so
    /// that name must exist in both enums or Enum.Parse throws.
    /// </summary>
    public int facilityId;
    public string facilityName;
    public ItemList facilityItemList;

    public GetFacilityInfoInFacilityId(int id)
    {
        //入力された情報を取得
        this.facilityId = id;

        //int型の情報からenum型の名前を取得する
        FacilityList facilityList = (FacilityList)id;
        // An id with no FacilityList member turns into its digits, so 999 gives the string 999,
        // which Enum.Parse then accepts as ItemList value 999.
        this.facilityName = facilityList.ToString();

        //enum型の名前からItemList型を取得
        this.facilityItemList = (ItemList)System.Enum.Parse(typeof(ItemList), this.facilityName);
    }

    //利用検索されたenum型施設IDを含んだItemList型を返す
    public ItemList GetItemList()
    {
        return facilityItemList;
    }

    //利用検索されたenum型施設名称を返す
    public string GetName()
    {
        return facilityName;
    }
}

//施設情報からその他の情報を検索して利用できるようにする
public class GetFacilityInfoInItemList
{
    public int facilityId;
    public string facilityName;
    public ItemList facilityItemList;

    public GetFacilityInfoInItemList(ItemList itemlist)
    {
        //施設情報を取得
        this.facilityItemList = itemlist;

        //施設の名称を取得
        this.facilityName = itemlist.ToString();

        //名称から施設のIDを検索して取得
        FacilityList facilityList = (FacilityList)System.Enum.Parse(typeof(FacilityList), this.facilityName);
        // The id is FacilityList's number for that name, which need not equal the numeric value of
        // the ItemList passed in.
        this.facilityId = (int)facilityList;
    }

    public int GetFacilityId()
    {
        return facilityId;
    }

    public string GetName()
    {
        return facilityName;
    }
}

public class GetFacilityInfoInName
{
    public int facilityId;
    public string facilityName;
    public ItemList facilityItemList;

    public GetFacilityInfoInName(string name)
    {
        this.facilityName = name;

        // Both parses are case-sensitive and need the exact member name; a name missing from
        // either enum throws ArgumentException.
        FacilityList facilityList = (FacilityList)System.Enum.Parse(typeof(FacilityList), this.facilityName);
        this.facilityItemList = (ItemList)System.Enum.Parse(typeof(ItemList), this.facilityName);
        this.facilityId = (int)facilityList;
    }

    public int GetFacilityId()
    {
        return facilityId;
    }

    public ItemList GetItemList()
    {
        return facilityItemList;
    }
}
