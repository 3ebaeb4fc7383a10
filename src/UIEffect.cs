/*
 * Gives buttons press and release feedback by scaling them. It also runs follow-up steps through
 * UIManager, GameController and Manager: crediting gift gold, closing a panel unless a random gift
 * is running, finishing the tutorials and stopping this object's Animator.
 */
using System.Collections;
using UnityEngine;

public class UIEffect : MonoBehaviour
{
    // Down btn
    public void EffectClickDownButton(Transform obj)
    {
        SoundAndAudioManager.instance.SetAudioOther(SoundAndAudioManager.instance.clickButton);
        obj.localScale = new Vector3(0.9f, 0.9f, 1);
    }

    public void EffectClickDownModeCampain(Transform obj)
    {
        obj.localScale = new Vector3(0.9f, 0.9f, 0);
    }

    public void EffectClickDownMode2Player(Transform obj)
    {
        obj.localScale = new Vector3(0.9f, 0.9f, 0);
    }

    // Up Btn
    public void EffectClickUpButton(Transform obj)
    {
        obj.localScale = Vector3.one;
    }

    // Gold gift end: the amount shown reaches the gold
    public void EndEffectGoldGift()
    {
        // The amount is parsed from the label's text, so the label must hold a plain integer or
        // int.Parse throws.
        UIManager.instance.RunEffectGold(int.Parse(UIManager.instance.goldAddEffectGoldGift.text), true);
    }

    public void SetDeactivePanel(GameObject panel)
    {
        // While a random gift runs, the panel is left open.
        if (!UIManager.instance.isRandomGift)
        {
            panel.SetActive(false);
        }
    }

    // Toturial end
    public void EndTutorial()
    {
        UIManager.instance.animTutorial.SetBool("End", true);
        GameController.instance.isPlayTutorial = 1;
        GameController.instance.isSpawnSuperHintFire = 0;
        // Stores 1 under the IsPlayTutorial key so the finished state is saved.
        PlayerPrefs.SetInt("IsPlayTutorial", GameController.instance.isPlayTutorial);
        // Returns player 1 to idle with the hint cleared and firing reset.
        Manager.instance.player1.isClick = false;
        Manager.instance.player1.bow.isInitial = true;
        Manager.instance.player1.bow.ClearHintFire();
        Manager.instance.player1.bow.SetBeginFire(false, false);
        Manager.instance.player1.stickManAnimation.stateStickMan = StateStickMan.Idle;
        Manager.instance.player1.stickManAnimation.OnIdle();
    }

    public void EndCompleteBlackListAnim()
    {
        StartCoroutine(UIManager.instance.RandomGiftCompleteBlackList(0.25f));
    }

    // End animation
    public void EndAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }

    // Tutorial item
    public void OnEndTutorialItem()
    {
        // At full hit points the tutorial ends after 1 s with autoExactly 1; otherwise, after 2 s,
        // it sets autoExactly 2 and swaps tutorialItem1 for tutorialItem2.
        if (Manager.instance.player1.curHp == Manager.instance.player1.hp)
        {
            StartCoroutine(EndTutorialItem1());
        }
        else
        {
            StartCoroutine(EndTutorialItem2());
        }
    }
    public IEnumerator EndTutorialItem1()
    {
        yield return new WaitForSeconds(1f);
        Manager.instance.autoExactly = 1;
    }

    public IEnumerator EndTutorialItem2()
    {
        yield return new WaitForSeconds(2f);
        Manager.instance.autoExactly = 2;
        Manager.instance.tutorialItem1.SetActive(false);
        Manager.instance.tutorialItem2.SetActive(true);
    }
}
