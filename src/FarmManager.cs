/*
 * On start, gets the ids of active factories from the land-factory service and shows each one on
 * its land plot. The plot sprite is chosen by factory type and build state, and a child object
 * that depends on the type is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core.Services;
using Core.DataObject;

public class FarmManager : Singleton<FarmManager>
{
    public GameObject[] listLand;

    public Sprite[] lstSprieFactory;

	// Use this for initialization
    void Start()
    {
        CheckActivedLand();
	}

    /// <summary>
    /// check actived land again
    /// </summary>
    void CheckActivedLand()
    {
        LandFactoryServices landService = new LandFactoryServices();
        List<int> lstFactory = landService.getIdFactoryActive();
        int len = listLand.Length;
        for (int i = 0, length = lstFactory.Count; i < length; i++)
        {
            int id = lstFactory[i];
            // Ids equal to or greater than the number of plots are skipped.
            if (id < len)
            {
                ActiveFactory(id);
            }
        }
    }

    /// <summary>
    /// choose a land to active
    /// </summary>
    public void ActiveFactory(int id)
    {
        Factory factory = new Factory();
        LandFactoryServices landService = new LandFactoryServices();
        factory = landService.getFactoryById(id);
        // Sprites come in blocks of four per type: Typefactory 2 with StatesBuild 3 picks index 3
        // - 1 + 4 * 2 = 10.
        listLand[id].GetComponent<SpriteRenderer>().sprite = lstSprieFactory[factory.StatesBuild - 1 + 4 * factory.Typefactory];
        // Type 4 shows the first child instead of a child at its own index.
        if (factory.Typefactory != 4)
        {
            listLand[id].transform.GetChild(factory.Typefactory).gameObject.SetActive(true);
        }
        else
        {
            listLand[id].transform.GetChild(0).gameObject.SetActive(true);
        }
    }    
}
