/*
 * Keeps a per-day count of watched ads for one calendar year and sums the latest seven days. All
 * counts are cleared the first time an ad is saved in a new year.
 */
using System;

[Serializable]
public class AdsCounter
{
    private int[] adDaysTab = new int[366];
    private int year = DateTime.Now.Year;

    public void SaveWatchedAd()
    {
        if (this.year != DateTime.Now.Year)
        {
            // Reset adDay in new year
            for (int i = 0; i < this.adDaysTab.Length; i++)
            {
                this.adDaysTab[i] = 0;
            }
        }
        this.year = DateTime.Now.Year;

        this.adDaysTab[DateTime.Now.DayOfYear - 1]++;
    }

    public int GetLast7Days()
    {
        int sum = 0;
        // Walks back from today; in early January the i < 0 break keeps only days of this year.
        for (int i = DateTime.Now.DayOfYear - 1; i > DateTime.Now.DayOfYear - 8; i--)
        {
            if (i < 0) break;
            sum += this.adDaysTab[i];
        }
        return sum;
    }
}
