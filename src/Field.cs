/*
 * Holds one field plot's state and crop data as plain properties: an id, an active flag, a planted
 * flag, a status code, the current plant id, and ten numbered prices and harvest times. It has no
 * behaviour of its own; other code assigns and reads the values.
 */
using UnityEngine;

public class Field : MonoBehaviour
{
    #region variable

    /// <summary>
    /// These fields are private and not serialized, so they start at zero or false and are neither
    /// set from the Inspector nor saved with a scene.
    /// </summary>
    private int id;
    private bool active;
    private bool activeplant;
    private int idstatusfield;
    private int idplant;
    /// <summary>
    /// Prices and harvest times are ten separate fields numbered 0 to 9 rather than arrays, so
    /// getting the pair for a runtime number such as 7 means reading Priceplant7 and Timeharvest7
    /// through a switch.
    /// </summary>
    private int priceplant0;
    private int priceplant1;
    private int priceplant2;
    private int priceplant3;
    private int priceplant4;
    private int priceplant5;
    private int priceplant6;
    private int priceplant7;
    private int priceplant8;
    private int priceplant9;
    private int timeharvest0;
    private int timeharvest1;
    private int timeharvest2;
    private int timeharvest3;
    private int timeharvest4;
    private int timeharvest5;
    private int timeharvest6;
    private int timeharvest7;
    private int timeharvest8;
    private int timeharvest9;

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

    /// <summary>
    /// Idplant is an unchecked int; nothing here keeps it within 0 to 9 or ties it to a numbered
    /// property.
    /// </summary>
    public int Idplant
    {
        get => idplant;
        set => idplant = value;
    }

    public int Priceplant0
    {
        get => priceplant0;
        set => priceplant0 = value;
    }

    public int Priceplant1
    {
        get => priceplant1;
        set => priceplant1 = value;
    }

    public int Priceplant2
    {
        get => priceplant2;
        set => priceplant2 = value;
    }

    public int Priceplant3
    {
        get => priceplant3;
        set => priceplant3 = value;
    }

    public int Priceplant4
    {
        get => priceplant4;
        set => priceplant4 = value;
    }

    public int Priceplant5
    {
        get => priceplant5;
        set => priceplant5 = value;
    }

    public int Priceplant6
    {
        get => priceplant6;
        set => priceplant6 = value;
    }

    public int Priceplant7
    {
        get => priceplant7;
        set => priceplant7 = value;
    }

    public int Priceplant8
    {
        get => priceplant8;
        set => priceplant8 = value;
    }

    public int Priceplant9
    {
        get => priceplant9;
        set => priceplant9 = value;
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

    public int Timeharvest4
    {
        get => timeharvest4;
        set => timeharvest4 = value;
    }

    public int Timeharvest5
    {
        get => timeharvest5;
        set => timeharvest5 = value;
    }

    public int Timeharvest6
    {
        get => timeharvest6;
        set => timeharvest6 = value;
    }

    public int Timeharvest7
    {
        get => timeharvest7;
        set => timeharvest7 = value;
    }

    public int Timeharvest8
    {
        get => timeharvest8;
        set => timeharvest8 = value;
    }

    public int Timeharvest9
    {
        get => timeharvest9;
        set => timeharvest9 = value;
    }

    /// <summary>
    /// Active, Activeplant and Idstatusfield are set independently and no setter keeps them
    /// consistent, so, for example, Activeplant can be true while Active is false.
    /// </summary>
    public int Idstatusfield
    {
        get => idstatusfield;
        set => idstatusfield = value;
    }

    public bool Activeplant
    {
        get => activeplant;
        set => activeplant = value;
    }

    #endregion
}
