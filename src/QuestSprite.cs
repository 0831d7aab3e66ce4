/*
 * Shows one quest as a card in one of two side panels. Init, given the GameController, places the
 * card in a slot based on the controller's current count for its panel, optionally sliding it up
 * from below. It also starts UpdateTime every 0.1 s, which counts quest.time down, auto-accepts
 * the quest under 40 and fills the bar out of 60. Refresh moves the card to a new slot, Kill
 * slides it off its side and destroys it, and clicks are passed back to the controller.
 */
using UnityEngine;

public class QuestSprite : MonoBehaviour
{
    public tk2dSprite face;
    public tk2dTextMesh textPrize;
    public Progressor progressor;
    GameController controller;
    public Quest quest;
    public GameObject arrowLeft;
    public GameObject arrowRight;

    public Quest GetQuest()
    {
        return quest;
    }

	/*
	Функция инициализирует квест и определяет координаты начального положения
	 
	 */
    public void Init(GameController controller, Quest quest, Transform parent, bool animated)
    {
        this.controller = controller;
        this.quest = quest;

        // The sprite is chosen by the quest's face number written as a string.
        face.SetSprite("" + quest.face);
        transform.parent = parent;

        // квесты вылетают слева для первой панели, для второй - справа
        float x = -4;
        if( quest.panel == 2 )
        {
            x = 4;
            // A negative x scale mirrors the face for panel 2.
            face.scale = new Vector3(-0.4f,0.4f,1);
        }
        // расчитываем начальную позицию и призводим анимацию
        if (animated)
        {
            // The card starts at y -285, below the slots, and tweens up into place.
            transform.localPosition = new Vector3(x, -285, -10);
            // An existing TweenPosition is reused, so repeated moves do not stack tween
            // components.
            TweenPosition t = gameObject.GetComponent<TweenPosition>();
            if (t == null)
            {
                t = gameObject.AddComponent<TweenPosition>();
            }
            t.Reset();
            t.duration = 0.4f;
            t.method = UITweener.Method.EaseIn;
            t.from = transform.localPosition;
            // The slot y is 152 - n*103, where n is the controller's count for this panel at the
            // moment of the call. Example: n = 2 gives y = -54.
            t.to = new Vector3(x, 152 - (controller.GetQuestsCount(quest.panel)) * 103, -10);
            t.Play(true);

        }
        else
        {
            transform.localPosition = new Vector3(x, 152 - (controller.GetQuestsCount(quest.panel)) * 103, -10);
        }

        textPrize.text = "" + quest.bonus;
        textPrize.Commit();

        // An unaccepted quest keeps only the arrow on its own panel's side (left for panel 1,
        // right otherwise). An accepted quest shows neither.
        if (quest.accepted)
        {
            arrowLeft.SetActive(false);
            arrowRight.SetActive(false);
        }
        else if (quest.panel == 1)
        {
            arrowRight.SetActive(false);
        }
        else
        {
            arrowLeft.SetActive(false);
        }

        // A delay of 0 makes the first tick run immediately.
        InvokeRepeating("UpdateTime", 0, 0.1f);
    }
	/*
 	функция скрывает стрелочки подтверждения приема квеста
	 * */
    public void Accept()
    {
        arrowLeft.SetActive(false);
        arrowRight.SetActive(false);
    }

	/*
	Функция перемещает спрайт квеста при удалении экземпляром из текущей панели
	 */
    public void Refresh(int index)
    {
        TweenPosition t = gameObject.GetComponent<TweenPosition>();
        if (t == null)
        {
            t = gameObject.AddComponent<TweenPosition>();
        }
        t.Reset();
        t.duration = 0.4f;
        t.method = UITweener.Method.EaseIn;
        t.from = transform.localPosition;
        t.to = new Vector3(quest.panel == 1 ? -4 : 4, 152 - (index)*103, -10);
        t.Play(true);
    }
	/*
	функция обновляет время жизни квеста на по таймеру
	 */
    private void UpdateTime()
    {
        // The countdown pauses, leaving quest.time unchanged, while a dialog is visible or
        // QA.INFINITE_TIME is set.
        if (controller.IsDialogVisible() || QA.INFINITE_TIME) { return; }

        // accepted is set before the fade, so this branch runs once per quest. The visible arrow
        // fades out over 1 s, and Accept hides both arrows after 2 s.
        if (!quest.accepted && quest.time < 40)
        {
            // Скрываем стрелочки зачистки квеста
            quest.accepted = true;
            TweenAlpha t = null;
            if (quest.panel == 1)
            {
                t = TweenAlpha.Create(arrowLeft);
            }
            else
            {
                t = TweenAlpha.Create(arrowRight);
            }
            t.fromAlpha = 1;
            t.toAlpha = 0;
            t.duration = 1f;
            t.Play();
            Invoke("Accept", 2);
        }

        if (quest.time > 0)
        {
            // Each 0.1 s tick removes 0.1. The float can end slightly below zero; the tick after
            // time reaches zero or less cancels the timer.
            quest.time -= 0.1f;
        }
        else
        {
            CancelInvoke("UpdateTime");
        }
        // A negative remainder skips the bar update, so the bar is never given a negative count.
        if (quest.time >= 0)
        {
            progressor.SetProgress(quest.time, 60);
        }
    }

	/*
	Функция проверяет содержит ли спрайт квест передаваемый за аргумент
	 */
    public bool Contains(Quest q)
    {
        // Compares by reference, so only the exact Quest object given to Init matches.
        return quest == q;
    }

	/*
 	Функция обработчик клика по спрайту квеста
	 */
    public void OnClick()
    {
        controller.OnQuestClick(quest);
    }

	/*
	Функция уничтожения спрайта квеста, анимирует перемещения и уничтожает спрайт
	 */
    public void Kill()
    {
        CancelInvoke("UpdateTime");
        TweenPosition t = gameObject.GetComponent<TweenPosition>();
        if (t == null)
        {
            t = gameObject.AddComponent<TweenPosition>();
        }
        t.Reset();
        t.duration = 0.4f;
        t.method = UITweener.Method.EaseIn;
        t.from = transform.localPosition;
        Vector3 to = transform.localPosition;
        if (quest.panel == 1)
        {
            // The card slides 500 units outward on its own panel's side.
            to.x -= 500;
        }
        else
        {
            to.x += 500;
        }
        t.to = to;
        t.Play(true);

        // Destruction waits 1 s, longer than the 0.4 s tween, so the slide finishes first.
        Destroy(gameObject, 1);
    }
}
