/// <summary>
/// Names of stored values, read through SecurePlayerPrefs.GetInt for records like best.
/// </summary>
public enum Keys{
    volume,
    colore,
    input,
    passi,
    morti,
    best,
    bar,
    no_ads,
    best2,
    new_color,
    hyper_best,
    hyper_best2
}
