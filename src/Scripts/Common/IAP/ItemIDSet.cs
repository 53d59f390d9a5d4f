using UnityEngine.Purchasing;

public class ItemIDSet
{
    public string id;
    public ProductType type;

    // ダイヤのパック（Itembase3.item_ID と同じ）
    public static readonly ItemIDSet[] Data = {
        new ItemIDSet { id = "item1.diamond1", type = ProductType.Consumable },
        new ItemIDSet { id = "item1.diamond2", type = ProductType.Consumable },
        new ItemIDSet { id = "item1.diamond3", type = ProductType.Consumable },
        new ItemIDSet { id = "item1.diamond4", type = ProductType.Consumable },
        new ItemIDSet { id = "item1.diamond5", type = ProductType.Consumable },
        new ItemIDSet { id = "item1.diamond6", type = ProductType.Consumable },
    };
}
