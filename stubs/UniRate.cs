// Stand-in for the UniRate rating library: a small working replacement that remembers in PlayerPrefs whether this
// version is rated.
using UnityEngine;

public class UniRate
{
    public static readonly UniRate Instance = new UniRate();

    public bool ratedThisVersion
    {
        get => PlayerPrefs.GetInt("UniRateRatedThisVersion") == 1;
        set => PlayerPrefs.SetInt("UniRateRatedThisVersion", value ? 1 : 0);
    }
}
