/*
 * Holds one animal stable's state as plain properties: an id, active and pet flags, a status code,
 * a pet id and count, and five numbered pet prices and harvest times.
 */
using UnityEngine;

public class Stable : MonoBehaviour
{
    #region variable

    private int id;
    private bool active;
    private bool activepet;
    private int idstatusstable;
    private int idpet;
    /// <summary>
    /// Numberpet is an unchecked int, so a zero or negative count is stored as given.
    /// </summary>
    private int numberpet;
    /// <summary>
    /// Prices and times run from 0 to 4 as separate fields, so the pair for number 2 is Pricepet2
    /// and Timeharvest2. The properties are declared out of order, with Pricepet4 and Timeharvest4
    /// placed after the 3 set.
    /// </summary>
    private int pricepet0;
    private int pricepet1;
    private int pricepet2;
    private int pricepet3;
    private int pricepet4;
    private int timeharvest0;
    private int timeharvest1;
    private int timeharvest2;
    private int timeharvest3;
    private int timeharvest4;

    #endregion

    #region getset

    public int Id
    {
        get => id;
        set => id = value;
    }

    public bool Active
    {
        get => active;
        set => active = value;
    }

    public int Idstatusstable
    {
        get => idstatusstable;
        set => idstatusstable = value;
    }

    /// <summary>
    /// Idpet is not limited to 0 to 4 or linked to the numbered properties.
    /// </summary>
    public int Idpet
    {
        get => idpet;
        set => idpet = value;
    }


    public int Pricepet0
    {
        get => pricepet0;
        set => pricepet0 = value;
    }

    public int Pricepet1
    {
        get => pricepet1;
        set => pricepet1 = value;
    }

    public int Pricepet2
    {
        get => pricepet2;
        set => pricepet2 = value;
    }

    public int Pricepet3
    {
        get => pricepet3;
        set => pricepet3 = value;
    }

    public int Timeharvest0
    {
        get => timeharvest0;
        set => timeharvest0 = value;
    }

    public int Timeharvest1
    {
        get => timeharvest1;
        set => timeharvest1 = value;
    }

    public int Timeharvest2
    {
        get => timeharvest2;
        set => timeharvest2 = value;
    }

    public int Timeharvest3
    {
        get => timeharvest3;
        set => timeharvest3 = value;
    }

    public int Pricepet4
    {
        get => pricepet4;
        set => pricepet4 = value;
    }

    public int Timeharvest4
    {
        get => timeharvest4;
        set => timeharvest4 = value;
    }

    public bool Activepet
    {
        get => activepet;
        set => activepet = value;
    }

    public int Numberpet
    {
        get => numberpet;
        set => numberpet = value;
    }

    #endregion
}
