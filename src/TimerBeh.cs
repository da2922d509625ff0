/*
 * Shows a countdown in three labelled boxes. Awake finds the value and unit labels by child name,
 * and UpdateTimer fills them from a number of seconds. Under a day the boxes read hours, minutes
 * and seconds. From 24 hours up they read days, hours and minutes.
 */
using UnityEngine;
using System;

public class TimerBeh : MonoBehaviour
{
    private UILabel TxtHour;
    private UILabel TxtMinute;
    private UILabel TxtSecond;
    private UILabel TxtBox1;
    private UILabel TxtBox2;
    private UILabel TxtBox3;

    public bool UseHour = true;

	void Awake ()
	{
        // Each box child must have "Value" and "Txt" children carrying UILabel, or the lookups
        // fail.
        TxtHour = transform.Find("BoxH").Find("Value").GetComponent<UILabel>();
        TxtMinute = transform.Find("BoxM").Find("Value").GetComponent<UILabel>();
        TxtSecond = transform.Find("BoxS").Find("Value").GetComponent<UILabel>();

        TxtBox1 = transform.Find("BoxH").Find("Txt").GetComponent<UILabel>();
        TxtBox2 = transform.Find("BoxM").Find("Txt").GetComponent<UILabel>();
        TxtBox3 = transform.Find("BoxS").Find("Txt").GetComponent<UILabel>();

        // UseHour is read once here, so changing it later does not show or hide the first box.
        transform.Find("BoxH").gameObject.SetActive(UseHour);
	}

    public void UpdateTimer (double secondsLeft)
    {
        // Negative input is clamped so an expired countdown reads all zeros.
        if (secondsLeft < 0)
            secondsLeft = 0;

        TimeSpan time = System.TimeSpan.FromSeconds(secondsLeft);

        // TotalHours is cast so whole hours beyond the minute part count; for 3725 s it is 1,
        // giving "01", "02", "05".
        int hours = (int)time.TotalHours;
        bool useDays = hours >= 24;

        // Values under 10 get a leading zero, so every box shows at least two digits.
        if (!useDays)
        {
            if (hours >= 10)
                TxtHour.text = hours.ToString();
            else
                TxtHour.text = "0" + hours;

            int minutes = time.Minutes;
            if (minutes >= 10)
                TxtMinute.text = minutes.ToString();
            else
                TxtMinute.text = "0" + minutes;

            int seconds = time.Seconds;
            if (seconds >= 10)
                TxtSecond.text = seconds.ToString();
            else
                TxtSecond.text = "0" + seconds;

            TxtBox1.text = "h";
            TxtBox2.text = "m";
            TxtBox3.text = "s";
        }
        else
        {
            // For 90061 s TotalDays is 1 and Hours and Minutes are 1, so the boxes read "01",
            // "01", "01" with d, h, m. Seconds are dropped in this mode.
            int days = (int)time.TotalDays;
            if (days >= 10)
                TxtHour.text = days.ToString();
            else
                TxtHour.text = "0" + days;

            hours = time.Hours;
            if (hours >= 10)
                TxtMinute.text = hours.ToString();
            else
                TxtMinute.text = "0" + hours;

            int minutes = time.Minutes;
            if (minutes >= 10)
                TxtSecond.text = minutes.ToString();
            else
                TxtSecond.text = "0" + minutes;

            // The unit labels are rewritten on every call because the same three boxes switch
            // between the two modes.
            TxtBox1.text = "d";
            TxtBox2.text = "h";
            TxtBox3.text = "m";
        }
    }

    public void Show(bool enable)
    {
        if (!enable)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
