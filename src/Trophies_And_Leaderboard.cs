/*
 * Reports scores and achievement progress to the active social platform. specificTrophies reads
 * the stored record for the current track and mode from SecurePlayerPrefs, submits it to that
 * track's leaderboard and sets to 100% each threshold achievement the record meets.
 * generalTrophies increments cumulative achievements on Google Play Games. Both read static game
 * state (Global.current_track, Global.hyper_mode and Menu_GUI counters), so that state must be set
 * before either is called.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Trophies_And_Leaderboard : MonoBehaviour {

    /// <summary>
    /// Only SUPERLUMINAL and MAELSTROM report anything; PRACTICE and NONE match neither branch and
    /// return without a call.
    /// </summary>
    public static void specificTrophies() {
        if (Global.current_track == TRACK.SUPERLUMINAL) {
            if (!Global.hyper_mode) {
                int record = SecurePlayerPrefs.GetInt(Keys.best);
                // The callbacks ignore the success flag, so a failed submission is neither retried
                // nor logged.
                Social.ReportScore(record,"CgkI3IuC1qgKEAIQFA",b => {});
                // The checks are independent ifs, not else-ifs: a record of 620 reports the 150,
                // 300, 450 and 600 achievements on every call, re-sending ones already earned.
                if (record >= 150)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQEg", 100f, b => { });
                if (record >= 300)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQBw", 100f, b => { });
                if (record >= 450)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQIA", 100f, b => { });
                if (record >= 600)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQCQ", 100f, b => { });
                if (record >= 750)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQCA", 100f, b => { });
                if (record >= 900)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQCg", 100f, b => { });
            } else {
                // Hyper mode keeps its own record and leaderboard, with a single achievement at
                // 750.
                int record = SecurePlayerPrefs.GetInt(Keys.hyper_best);
                Social.ReportScore(record,"CgkI3IuC1qgKEAIQIQ",b => {});
                if (record >= 750)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQIw", 100f, b => { });
            }
        } else if (Global.current_track == TRACK.MAELSTROM) {
            if (!Global.hyper_mode) {
                int record = SecurePlayerPrefs.GetInt(Keys.best2);
                Social.ReportScore(record,"CgkI3IuC1qgKEAIQFg",b => {});
                // Maelstrom achievements also depend on Menu_GUI.rotazioni and
                // Menu_GUI.maelstrom_counter, not only on the stored record.
                if (Menu_GUI.rotazioni >= 15)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQFw", 100f, b => { });
                if (Menu_GUI.rotazioni >= 30)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQGA", 100f, b => { });
                if (Menu_GUI.maelstrom_counter >= 5)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQHA", 100f, b => { });
                if (Menu_GUI.maelstrom_counter >= 10)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQHQ", 100f, b => { });
                if (record >= 333)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQGQ", 100f, b => { });
                if (record >= 666)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQGg", 100f, b => { });
                if (record >= 1000)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQGw", 100f, b => { });
            } else {
                int record = SecurePlayerPrefs.GetInt(Keys.hyper_best2);
                Social.ReportScore(record,"CgkI3IuC1qgKEAIQIg",b => {});
                if (record >= 750)
                    Social.ReportProgress("CgkI3IuC1qgKEAIQJA", 100f, b => { });
            }
        }
    }


    /// <summary>
    /// Three achievements grow by one per call and three by punteggio/10 with integer division, so
    /// a punteggio of 47 adds 4 and anything under 10 adds 0. The cast fails with an exception if
    /// the active platform is not a PlayGamesPlatform.
    /// </summary>
    public static void generalTrophies() {
        ((PlayGamesPlatform) Social.Active).IncrementAchievement("CgkI3IuC1qgKEAIQDg", 1, success => {});
        ((PlayGamesPlatform) Social.Active).IncrementAchievement("CgkI3IuC1qgKEAIQEA", 1, success => {});
        ((PlayGamesPlatform) Social.Active).IncrementAchievement("CgkI3IuC1qgKEAIQEQ", 1, success => {});
        ((PlayGamesPlatform) Social.Active).IncrementAchievement("CgkI3IuC1qgKEAIQCw", Menu_GUI.punteggio/10, success => {});
        ((PlayGamesPlatform) Social.Active).IncrementAchievement("CgkI3IuC1qgKEAIQDA", Menu_GUI.punteggio/10, success => {});
        ((PlayGamesPlatform) Social.Active).IncrementAchievement("CgkI3IuC1qgKEAIQDQ", Menu_GUI.punteggio/10, success => {});
    }
}
