/*
 * Holds the audio clip names an animal uses for running, dying and falling.
 */
using System.Reflection;

//动物音效数据结构
[Obfuscation(Exclude = true)]
public class AnimalAudioData
{
    public string AnimalAudioName;
    public string animalRunAudio;
    public string animalDieAudio;
    public string animalfallAudio;
}
