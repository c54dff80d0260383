/*
 * Runs a first-play tutorial as a step machine driven by idStep, which Start reads from
 * PlayerPrefs and StepGuide uses to pick a line of text, a hand pointer and a coroutine. Guide
 * text is Vietnamese when the system language is Vietnamese and English otherwise. BtnNextStep
 * advances the button-driven stages 0, 2 and 9, while coroutines move some steps on by themselves,
 * such as 1 to 2 and 6 to 7. Popups are shown and hidden through Animator triggers, and
 * animInPopup also activates the object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Guide : Singleton<Guide>
{
    ControllerSound controllerSound;

    /// <summary>
    /// Current tutorial stage. Start only begins the guide when the stored value is 0, so the 11
    /// written on completion keeps it from starting again.
    /// </summary>
    public int idStep;
    public GameObject cam;
    public GameObject popupGuide0;
    public GameObject popupGuide1;

    public GameObject btnNextStep0;
    public GameObject btnNextStep1;

    public GameObject[] listField;
    /// <summary>
    /// listHand[0] is toggled across steps 3 to 6 and listHand[1] across steps 7 and 9, so the
    /// array needs at least two entries.
    /// </summary>
    public GameObject[] listHand;

    public Transform posGuide0a;
    public Transform posGuide0b;
    public Transform posGuide1a;
    public Transform posGuide1b;

    public Text txtGuide0;
    public Text txtGuide1;

    /// <summary>
    /// Camera pan targets: delayStep5 moves to posStore and delayStep4 moves to posField.
    /// </summary>
    public Transform posStore;
    public Transform posField;

    bool checkGuide;

    void Start()
    {
        controllerSound = ControllerSound.Instance;
        // GetInt returns 0 for an absent key, so a first run starts at step 0. This class writes
        // the key only when BtnNextStep finishes the guide from step 9.
        idStep = PlayerPrefs.GetInt("GuideidStep");
        if (idStep == 0)
        {
            StepGuide();
        }
    }

    public void StepGuide()
    {
        // StepGuide is public and acts on whatever idStep holds, so steps 4, 5, 6 and 9 run when a
        // caller has set idStep to them first. Within this class only 1, 3 and 7 are assigned
        // right before a call. Values without a case, such as 2, show nothing.
        switch (idStep)
        {
            case 0:
                // Compares the SystemLanguage enum name, so every language other than Vietnamese
                // gets the English text. The same test is repeated in each case.
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide0.text = "Chào mừng bạn đến với Happy Farm <3";
                }
                else { txtGuide0.text = "Welcome to the Happy Farm!"; }
                StartCoroutine(delayStep0());
                break;
            case 1:
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide1.text = "Chúng ta hãy cùng tham gia trồng trọt nhé!";
                }
                else { txtGuide1.text = "Let's do some basic work with me!"; };
                StartCoroutine(delayStep1());
                break;
            case 3:
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide1.text = "Hãy bấm vào ô đất vào chọn lựa hạt giống cho mình!";
                }
                else { txtGuide1.text = "Click on the field. Then, select seed you want."; };
                // The field pointer is shown while the player must tap the field, hidden at step
                // 4, shown again at 5 and hidden at 6.
                listHand[0].SetActive(true);
                StartCoroutine(delayStep2());
                break;
            case 4:
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide1.text = "Hãy đợt cây trưởng thành. Sau đó nháy vào ô đất để thu hoạch!";
                }
                else { txtGuide1.text = "Good! Wait a moment. Click on the field to harvest."; };
                listHand[0].SetActive(false);
                StartCoroutine(delayStep3());
                break;
            case 5:
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide1.text = "Hãy nhìn kìa! Cánh đồng đã đến lúc thu hoạch.";
                }
                else { txtGuide1.text = "Look!! The field came time to harvest."; };
                listHand[0].SetActive(true);
                StartCoroutine(delayStep4());
                break;
            case 6:
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide1.text = "Wow~! Thật là một vụ mùa bội thu. Giờ tới chợ nào!";
                }
                else { txtGuide1.text = "This is bumper crop. Come to the store!"; };
                listHand[0].SetActive(false);
                StartCoroutine(delayStep5());
                break;
            case 7:
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide0.text = "Nháy vào chợ và bán sản phẩm vừa thu hoạch.";
                }
                else { txtGuide0.text = "Let's sell your seed and finish this questions."; };
                listHand[1].SetActive(true);
                StartCoroutine(delayStep6());
                break;
            case 9:
                // The button is reactivated here so a press reaches case 9 of BtnNextStep, which
                // ends the guide.
                btnNextStep0.SetActive(true);
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    txtGuide0.text = "Nhiệm vụ hoàn thành! Hãy khám phá nông trại nhé!";
                }
                else { txtGuide0.text = "Finish Questions!!. Let's discover your farm!"; };

                listHand[1].SetActive(false);
                StartCoroutine(delayStep9());
                break;
        }
    }

    public void BtnNextStep()
    {
        // The click sound plays on every press, even when idStep matches no case.
        controllerSound.Sound1(1);
        switch (idStep)
        {
            case 0:
                idStep = 1;
                StepGuide();
                // StepGuide runs before the button is hidden. For step 1 it starts delayStep1,
                // which fades popupGuide0 out.
                btnNextStep0.SetActive(false);
                break;
            case 2:
                idStep = 3;
                StepGuide();
                btnNextStep1.SetActive(false);
                break;
            case 9:
                controllerSound.Sound3(14);
                // Storing 11 makes Start skip the guide on later runs. Both popups are hidden
                // before HomeManager opens its level popup.
                idStep = 11;
                PlayerPrefs.SetInt("GuideidStep", idStep);
                popupGuide0.SetActive(false);
                popupGuide1.SetActive(false);
                HomeManager.Instance.OnPopupLevel();
                break;
        }
    }

    IEnumerator delayStep0()
    {
        // The popup is activated before the "in" trigger is set. The trailing wait is followed by
        // no further work.
        popupGuide0.SetActive(true);
        animInPopup(popupGuide0);
        yield return new WaitForSeconds(1);

    }

    IEnumerator delayStep1()
    {
        // The wait lets the "out" animation play before the popup is deactivated. idStep only
        // becomes 2 after popupGuide1 has animated in, so an earlier press of the next button
        // finds step 1 and only plays the click sound.
        animOutPopup(popupGuide0);
        yield return new WaitForSeconds(1);

        popupGuide0.SetActive(false);
        popupGuide1.SetActive(true);
        animInPopup(popupGuide1);
        yield return new WaitForSeconds(1);
        idStep = 2;
    }
    IEnumerator delayStep2()
    {
        animInPopup(popupGuide1);
        yield return new WaitForSeconds(3);
    }
    IEnumerator delayStep3()
    {
        // Shows the step text for 4 seconds, fades it, re-shows the popup a second later with a
        // tool hint for another 4 seconds, then fades it again: about 10 seconds in all.
        animInPopup(popupGuide1);
        yield return new WaitForSeconds(4);

        animOutPopup(popupGuide1);
        yield return new WaitForSeconds(1);
        animInPopup(popupGuide1);
        if (Application.systemLanguage.ToString() == "Vietnamese")
        {
            txtGuide1.text = "Gợi ý: Mua rìu, cưa trong cửa hàng để chặt cây.";
        }
        else { txtGuide1.text = "Note: Buy axe, saw on Shop to cutting tree."; };
        yield return new WaitForSeconds(4);

        animOutPopup(popupGuide1);
    }

    IEnumerator delayStep4()
    {
        // Duration is distance / 1.5, a constant speed of 1.5 units per second; for example, 6
        // units away takes 4 seconds. The camera's z is fixed at -10 rather than taken from
        // posField.
        float distance = Vector2.Distance(cam.transform.position, posField.position);
        cam.transform.DOMove(new Vector3(posField.position.x, posField.position.y, -10), distance / 1.5f, false).SetEase(Ease.Linear);

        yield return new WaitForSeconds(1);
        animInPopup(popupGuide1);

    }
    IEnumerator delayStep5()
    {
        // After 3 seconds of text the popup fades. checkClick stays true across a 1.1 second wait
        // and the 1 second pan, plus 0.1 second to spare, and is cleared before step 7 starts.
        yield return new WaitForSeconds(3);
        animOutPopup(popupGuide1);
        SettingController.Instance.checkClick = true;
        yield return new WaitForSeconds(1.1f);

        cam.transform.DOMove(new Vector3(posStore.position.x, posStore.position.y, -10), 1, false).SetEase(Ease.Linear);

        yield return new WaitForSeconds(1.1f);
        SettingController.Instance.checkClick = false;
        idStep = 7;
        StepGuide();
    }
    IEnumerator delayStep6()
    {
        animInPopup(popupGuide0);
        yield return new WaitForSeconds(1);
    }

    IEnumerator delayStep9()
    {
        animInPopup(popupGuide0);
        yield return new WaitForSeconds(5);
    }


    public void animInPopup(GameObject popup)
    {
        // Activation comes first so the Animator can run. The popup must carry an Animator with
        // "in" and "out" triggers, or GetComponent returns null and the call throws.
        popup.SetActive(true);
        popup.GetComponent<Animator>().enabled = true;
        popup.GetComponent<Animator>().SetTrigger("in");
    }
    public void animOutPopup(GameObject popup)
    {
        // The object stays active after the "out" trigger; callers such as delayStep1 deactivate
        // it after waiting.
        popup.GetComponent<Animator>().enabled = true;
        popup.GetComponent<Animator>().SetTrigger("out");
    }
}
