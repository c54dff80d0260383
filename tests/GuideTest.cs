/*
 * Job 2: the guide from its welcome (step 0) to its end (step 11), played as a new player plays it.
 */
using UnityEngine;

public class GuideTest : FarmTest
{
    [Fact]
    public void GuideLeadsThroughPlantingHarvestAndSaleToItsSavedEnd()
    {
        Open();
        var guide = farm.Get<Guide>();
        var field = farm.Fields[0].GetComponent<FieldManager>();
        Assert.Equal(0, guide.idStep);
        Assert.True(IsOpen("popupGuide0"));

        farm.Press("Guide", "BtnNextStep");
        Assert.Equal(1, guide.idStep);
        farm.Tap("Field1");
        farm.Wait(0.6f);
        Assert.False(IsOpen("popupField"));
        farm.Press("Guide", "BtnNextStep");
        Assert.Equal(1, guide.idStep);
        farm.Wait(2f);
        Assert.Equal(2, guide.idStep);
        Assert.False(IsOpen("popupGuide0"));
        Assert.True(IsOpen("popupGuide1"));
        Assert.Equal("Let's do some basic work with me!", Text("txtGuide1"));

        // Step 3: the first planting.
        farm.Press("Guide", "BtnNextStep");
        Assert.Equal(3, guide.idStep);
        Assert.Equal("Click on the field. Then, select seed you want.", Text("txtGuide1"));
        Assert.True(IsOpen("hand0"));
        farm.Tap("Field0");
        farm.Wait(0.6f);
        Assert.True(IsOpen("popupField"));
        Assert.Equal("Rice", Text("popupField_txtName"));
        farm.Press("PopupFieldController", "BtnGrow");
        Assert.Equal(4, guide.idStep);
        Assert.Equal("340", Text("txtGold"));
        Assert.Equal(1, field.idStatusField);
        Assert.False(IsOpen("popupField"));
        Assert.False(IsOpen("hand0"));

        // Steps 4 to 5: the rice ripens after its 20 s.
        farm.Wait(18.5f);
        Assert.Equal(4, guide.idStep);
        farm.Wait(2f);
        Assert.Equal(5, guide.idStep);
        Assert.Equal(2, field.idStatusField);
        Assert.Equal("Look!! The field came time to harvest.", Text("txtGuide1"));
        Assert.True(IsOpen("hand0"));

        // Steps 5 to 7: the camera goes to the field, the harvest, then the camera goes to the
        // market. (Harvested before the camera reaches the field, its tween outlasts the market's.)
        farm.Wait(8f);
        Assert.Equal(new Vector3(-12f, -2f, -10f), farm.Find("Main Camera").transform.position);
        farm.Tap("Field0");
        Assert.Equal(6, guide.idStep);
        Assert.Equal(2, farm.Get<StoreManager>().numberRice);
        Assert.Equal("This is bumper crop. Come to the store!", Text("txtGuide1"));
        farm.Press("StoreManager", "BtnShowMarket");
        Assert.False(IsOpen("popupMarket"));
        farm.Wait(5f);
        Assert.Equal(6, guide.idStep);
        farm.Wait(0.5f);
        Assert.Equal(7, guide.idStep);
        Assert.Equal(new Vector3(12f, -6f, -10f), farm.Find("Main Camera").transform.position);
        Assert.Equal("Let's sell your seed and finish this questions.", Text("txtGuide0"));
        Assert.True(IsOpen("popupGuide0"));
        Assert.True(IsOpen("hand1"));

        // Steps 7 to 9: the sale.
        farm.Press("StoreManager", "BtnShowMarket");
        Assert.True(IsOpen("popupMarket"));
        farm.Press("StoreManager", "BtnSell", 0);
        Assert.Equal(9, guide.idStep);
        Assert.Equal("360", Text("txtGold"));
        Assert.Equal("Finish Questions!!. Let's discover your farm!", Text("txtGuide0"));
        Assert.True(IsOpen("btnNextStep0"));
        Assert.False(IsOpen("hand1"));

        // The end: step 11, saved, and the level popup.
        farm.Press("Guide", "BtnNextStep");
        Assert.Equal(11, guide.idStep);
        Assert.Equal(11, PlayerPrefs.GetInt("GuideidStep"));
        Assert.False(IsOpen("popupGuide0"));
        Assert.False(IsOpen("popupGuide1"));
        Assert.True(IsOpen("popupLevel"));
    }
}
