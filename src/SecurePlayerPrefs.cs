/*
 * Keeps fifteen integer settings in a static array and stores them as one underscore-joined
 * string, encrypted with DESEncryption, under a single PlayerPrefs key. Init must run first, since
 * it creates the encryptor, seeds a default record and calls OpenChannel to load the array. GetInt
 * and SetInt then only touch the array, and nothing reaches storage until WriteChannel.
 */
using UnityEngine;


public static class SecurePlayerPrefs {
    const string PASSWORD = "PLACEHOLDER_PASSWORD";
    const string KEY = "Audio_Level";
    const int number_of_fields = 15 ;

    static DESEncryption desEncryption;

    static char[] separator = new char[] { '_' };

    static int[] current_values = new int[number_of_fields] ;

    public static void Init ()
    {
        desEncryption = new DESEncryption();

        if(!PlayerPrefs.HasKey (KEY)) {
            // Default record with exactly 15 fields, field 0 and field 6 set to 1. It must keep
            // matching number_of_fields or OpenChannel will fail to parse it.
            string encrypted = desEncryption.Encrypt("1_0_0_0_0_0_1_0_0_0_0_0_0_0_0", PASSWORD);
            PlayerPrefs.SetString(KEY , encrypted) ;
            PlayerPrefs.Save() ;
        }

        OpenChannel() ;
    }


    public static void OpenChannel() {
        string encrypted = PlayerPrefs.GetString(KEY);

        string buffer ;
        desEncryption.TryDecrypt(encrypted , PASSWORD , out buffer);

        // A stored record such as 1_0_..._0 splits into fifteen strings, which are parsed in order
        // into current_values.
        string[] bufferItems = buffer.Split (separator);
        
        for(int i = 0 ; i < number_of_fields ; i++) {
            current_values[i] = int.Parse(bufferItems[i]) ;
        }
    }

    public static void WriteChannel() {
        string buffer = current_values[0].ToString();

        for(int i = 1 ; i < number_of_fields ; i++) {
            buffer = buffer + "_" + current_values[i] ;
        }

        string encrypted = desEncryption.Encrypt(buffer, PASSWORD);
        PlayerPrefs.SetString(KEY , encrypted) ;
        PlayerPrefs.Save() ;
    }
    
    public static void SetInt(Keys key_index , int value) {
        // The Keys value is cast to an array index, so it must be 0 to 14.
        current_values[(int) key_index] = value ;
    }


    public static int GetInt(Keys key_index) {
        return current_values[(int) key_index];
    }
}
