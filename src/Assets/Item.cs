/*
 * Holds one item's data (id, display strings, cost and name-keyed stat tables) and loads its
 * sprite from Resources under Sprites/Items by icon name. Four constructors build it: a full one
 * that defaults AttackMana to 100 for weapons and shields, one that also takes special stats, a
 * short one with fixed defaults and no stats, and a copy constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item
{
    public int id;

    public string iconName;

    public Sprite icon;

    public string title;

    public string type;

    public string ultimate;

    public string profession;

    public string rarity;

    public int cost;

    /// <summary>
    /// Starts empty, but the full constructor replaces it with the caller's own dictionary, so
    /// later writes here also change the caller's dictionary.
    /// </summary>
    public Dictionary<string, int> stats = new Dictionary<string, int>();

    public Dictionary<string, int> specialStats = new Dictionary<string, int>();

    public string description = "";


    public Item( int id, //id
        string iconName, //iconName
        string title, //title
        string type, //type
        string ultimate, //ultimate
        string profession, //profession
        int cost, //cost
        Dictionary<string,int> stats)//stats
    {
        this.id = id;
        this.iconName = iconName;
        this.title = title;
        this.type = type;
        this.ultimate = ultimate;
        this.profession = profession;
        this.cost = cost;
        rarity = "normal";
        icon = Resources.Load<Sprite>("Sprites/Items/" + iconName);
        this.stats = stats;
        // The stats argument must not be null. For example, stats {AttackMin: 5} gets AttackMana
        // 100 added, and so does a type containing "Shield" with no AttackMin; an existing
        // AttackMana value is kept.
        if (stats.ContainsKey("AttackMin") && !stats.ContainsKey("AttackMana"))
            this.stats["AttackMana"] = 100;
        if (type.Contains("Shield") && !stats.ContainsKey("AttackMana"))
            this.stats["AttackMana"] = 100;
    }

    public Item(int id, //id
        string iconName, //iconName
        string title, //title
        string type, //type
        string ultimate, //ultimate
        string profession, //profession
        int cost, //cost
        Dictionary<string, int> stats, //stats
        Dictionary<string, int> specialStats) :

        this(id, //id
        iconName, //iconName
        title, //title
        type, //type
        ultimate, //ultimate
        profession, //profession
        cost, //cost
        stats) //stats
    {
        // Runs after the chained constructor, so the special stats replace the empty default.
        this.specialStats = specialStats;
    }


    public Item( int id, //id
        string iconName, //iconName
        string title, //title
        string type, //type
        int cost)
    {
        this.id = id;
        this.iconName = iconName;
        this.title = title;
        this.type = type;
        // This form sets fixed defaults, and both stat tables keep their empty initial
        // dictionaries.
        this.ultimate = "None";
        this.profession = "All";
        this.cost = cost;
        rarity = "normal";
        icon = Resources.Load<Sprite>("Sprites/Items/" + iconName);
        description = "";
    }

    public Item( Item item )
    {
        id = item.id;
        iconName = item.iconName;
        title = item.title;
        type = item.type;
        ultimate = item.ultimate;
        profession = item.profession;
        cost = item.cost;
        rarity = item.rarity;
        // The copy reloads its sprite by name, and copies the stat tables so edits to the copy do
        // not reach the original; a null table leaves the empty default.
        icon = Resources.Load<Sprite>( "Sprites/Items/" + iconName );
        if ( item.stats != null )
            stats = new Dictionary<string, int>( item.stats );
        if ( item.specialStats != null )
            specialStats = new Dictionary<string, int>( item.specialStats );
        description = item.description;
    }
}
