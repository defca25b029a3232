// The five scenes, built in code where Unity would load scene files. Each object is named after the
// serialized field that holds it (a script's own object after its class); fields are set by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Takes private fields as well as public ones, since scripts such as SongSelect keep their
    /// serialized fields private.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // Two songs; each chart is src/Resources/<songMusic>.json and its music a silent placeholder in Musics/.
    static readonly SongDataBase dataBase = new SongDataBase
    {
        songData = new[] { Song("0", "Practice", 5, "practice"), Song("1", "Storm", 20, "storm") }
    };

    /// <summary>
    /// The sprite carries only a name, the music's, and every song gets the same artist.
    /// </summary>
    static SongData Song(string id, string name, int level, string music) => new SongData
    {
        songID = id, songName = name, songArtist = "Placeholder", songLevel = level, songMusic = music, songImage = new Sprite { name = music }
    };

    /// <summary>
    /// Each builder runs inside Engine.Load with Engine.building set, so the SetActive calls here
    /// neither print nor wake; Load then wakes the built objects that are still active and in the
    /// scene. Object names are what the host's click and type commands and the tests look up.
    /// </summary>
    public static Dictionary<string, Action> Builders() => new Dictionary<string, Action>
    {
        ["Title"] = () =>
        {
            Add<GoGame>();
            var tutorial = Add<Tutorial>();
            Field(tutorial, "tutorialObj", false);
            var display = new GameObject[4];
            for (int i = 0; i < display.Length; i++)
            {
                display[i] = new GameObject("display[" + i + "]");
                // Only the first page starts shown.
                display[i].SetActive(i == 0);
            }
            Set(tutorial, "display", display);
            Field(tutorial, "skip");
            Field(tutorial, "next");
            Field(tutorial, "end", false);
            Add<DisabledPanel>();
            Field(Add<FadeInB>(), "fadeInObj", false);
        },
        ["Setting"] = () =>
        {
            var input = Add<NameinputField>();
            Field(input, "nameInputField");
            Field(input, "speedInputField");
            Field(input, "offsetInputField");
            var manager = Add<SettingManager>();
            Field(manager, "fadeOutObj", false).AddComponent<Animation>();
            Field(manager, "fadeInObj", false);
            Field(manager, "currentName");
            Field(manager, "currentSpeed");
            Field(manager, "currentOffset");
            var back = Add<FadeOut>();
            Field(back, "fadeOutObj", false);
            Set(back, "scene", "Title");
        },
        ["MusicSelect"] = () =>
        {
            Add<GManager>();
            var select = Add<SongSelect>();
            // SongSelect, NotesManager and MusicManager share this one instance, so a chosen index
            // names the same song in each.
            Set(select, "dataBase", dataBase);
            foreach (var text in new[] { "title", "artistText", "levelText", "gaugeText" }) Field(select, text);
            var start = Add<FadeIn>();
            Field(start, "fadeInObj", false);
            Set(start, "scene", "Game");
        },
        ["Game"] = () =>
        {
            var notes = Add<NotesManager>();
            Set(notes, "dataBase", dataBase);
            // The Notes script sits on an object outside the scene, so it never runs itself; only
            // copies made by Instantiate, which clones field values, join the scene.
            Set(notes, "noteObj", Prefab("noteObj").AddComponent<Notes>().gameObject);
            Set(notes, "slashObj", Prefab("slashObj").AddComponent<Notes>().gameObject);
            foreach (var field in new[] { "title", "levelText", "artistText", "jacket" }) Field(notes, field);
            var judge = Add<Judge>();
            judge.gameObject.AddComponent<AudioSource>();
            Set(judge, "notesManager", notes);
            var messages = new GameObject[8];
            for (int i = 0; i < messages.Length; i++) messages[i] = Prefab("MessageObj[" + i + "]");
            Set(judge, "MessageObj", messages);
            foreach (var field in new[] { "comboText", "scoreText", "slashRenText", "hpTextObj", "hpImage", "finishSE" }) Field(judge, field);
            foreach (var field in new[] { "slashMax", "finish", "clear", "fcFinish", "aExcFinish", "aSlashFinish" }) Field(judge, field, false);
            // Each clip is named after its field, so AudioSource.PlayOneShot prints lines such as
            // [sound] hitSound.
            foreach (var field in new[] { "clearSE", "fullComboSE", "allExcSE", "hitSound", "slashSound" }) Set(judge, field, new AudioClip { name = field });
            // Field makes the hpGaugeObj object; the Slider put on it becomes hpGauge, which the
            // tests reach through that object's name.
            Set(judge, "hpGauge", Field(judge, "hpGaugeObj").AddComponent<Slider>());
            Set(judge, "maxHp", 100f);
            Set(judge, "startHp", 100f);
            var fade = Field(judge, "fadeOutObj", false);
            fade.AddComponent<Animation>();
            // The inactive fade object carries both the Animation and a FadeOutB, whose own
            // fadeOutObj is a further object and whose scene field names Result.
            var fadeOut = fade.AddComponent<FadeOutB>();
            Field(fadeOut, "fadeOutObj", false);
            Set(fadeOut, "scene", "Result");
            var music = Add<MusicManager>();
            music.gameObject.AddComponent<AudioSource>();
            Set(music, "dataBase", dataBase);
            Field(music, "fadeInPanel", false).AddComponent<Animation>();
            // Makes Light1 to Light4, each with a Renderer and a Light whose num field matches the
            // digit in its name.
            for (int num = 1; num <= 4; num++)
            {
                var light = new GameObject("Light" + num);
                light.AddComponent<Renderer>();
                Set(light.AddComponent<Light>(), "num", num);
            }
            Add<TapJudge>();
        },
        ["Result"] = () =>
        {
            var result = Add<Result>();
            foreach (var text in new[] { "scoreText", "excText", "niceText", "okText", "omgText", "slashText", "maxComboText", "highScoreText" }) Field(result, text);
            Field(result, "fadeOutObj", false).AddComponent<Animation>();
            // All nine rank objects start hidden.
            foreach (var rank in new[] { "rankF", "rankE", "rankD", "rankC", "rankB", "rankA", "rankS", "rankSS", "rankEX" }) Field(result, rank, false);
            Add<Rank>();
            Field(Add<FadeOutStart>(), "fadeOutObj", false);
        },
    };

    // A script on an object of its own, named after its class.
    static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// An unknown field name makes GetField return null and the call then throw; a value of the
    /// wrong type throws as well.
    /// </summary>
    static void Set(object owner, string field, object value) => owner.GetType().GetField(field, Fields).SetValue(owner, value);

    // An object named after the field, which holds the object or, for a component field, that component on it.
    static GameObject Field(Component owner, string field, bool active = true)
    {
        var info = owner.GetType().GetField(field, Fields);
        var gameObject = new GameObject(field);
        gameObject.SetActive(active);
        // A GameObject field gets the new object itself; any other field type gets a new component
        // of that type on it, so title, a TextMeshProUGUI, becomes a text on an object named
        // title.
        info.SetValue(owner, info.FieldType == typeof(GameObject) ? gameObject : gameObject.AddComponent(info.FieldType));
        return gameObject;
    }

    // A prefab is not in the scene, so its scripts never run; only its clones do.
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // The GameObject constructor put it in Engine.objects; taking it out keeps Frame from
        // calling its Start and Update and keeps Load from waking it.
        Engine.objects.Remove(prefab);
        return prefab;
    }
}
