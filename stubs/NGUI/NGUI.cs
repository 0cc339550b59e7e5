// Stand-in for NGUI, the UI library: a label that holds its text (it draws nothing), NGUITools'
// random range, and the small item inventory that the equip scripts use. Written from the
// scripts' calls.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public static class NGUITools
{
    /// <summary>A whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }
}

public class InvBaseItem
{
    public int id;
    public int slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 1;
}

public class InvDatabase : MonoBehaviour
{
    public static List<InvDatabase> list = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase database in list)
            foreach (InvBaseItem item in database.items)
                if (item.id == id) return item;
        return null;
    }
}

public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Cracked,
        Worn,
        Plain,
        Sound,
        Good,
        Fine,
        Superior,
        Excellent,
        Rare,
        Epic,
        Legendary
    }

    public Quality quality;
    public int itemLevel;
    internal readonly int id;
    internal readonly InvBaseItem baseItem;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }
}

public class InvEquipment : MonoBehaviour
{
    internal readonly Dictionary<int, InvGameItem> equipped = new Dictionary<int, InvGameItem>();

    /// <summary>Puts the item into its slot and returns the one that it replaces, or null.</summary>
    public InvGameItem Equip(InvGameItem item)
    {
        InvGameItem replaced;
        equipped.TryGetValue(item.baseItem.slot, out replaced);
        equipped[item.baseItem.slot] = item;
        return replaced;
    }
}
