using System.Collections.Generic;

/// <summary>
/// The words shown to the player, one "key TAB word" a line; a missing key shows the key itself.
/// </summary>
public class WordManager
{
    private Dictionary<string, string> words = new Dictionary<string, string>();

    public WordManager(string text)
    {
        foreach (string line in text.Split('\n'))
        {
            string[] fields = line.TrimEnd('\r').Split('\t');
            if (fields.Length >= 2)
            {
                words[fields[0]] = fields[1];
            }
        }
    }

    public string GetWord(string key)
    {
        string word;
        return words.TryGetValue(key, out word) ? word : key;
    }
}
