/*
 * Static lookups for the game: an Android OS level check through the JNI bridge, a fixed table
 * from hero id to display name, and a fixed table from two-letter country code to an index. The
 * methods share no state. Each maps its input straight to a result, so they can be called in any
 * order. Both tables are chains of comparisons tested top to bottom, and both fall back to a
 * default when nothing matches: an empty name for heroes and index 28 for countries.
 */
using UnityEngine;

/// <summary>
/// Has only static methods and no fields, so callers use it through the type name and never need an
/// instance.
/// </summary>
public class Helper
{
    /// <summary>
    /// Reports whether the Android API level of the running device is below 18, which callers can
    /// treat as a sign of an older device. The value is fetched from the Java side on every call
    /// and is not cached, so frequent callers may want to keep the result.
    /// </summary>
    public static bool IsWeakDevice()
    {
        // The nested Java class Build.VERSION is named with a dollar sign because JNI addresses
        // inner classes by their binary name. The using block releases the Java class reference
        // once the value has been read.
        using (AndroidJavaClass buildClass = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            // SDK_INT is a static int field on the Java side, read by name and type through
            // GetStatic.
            int sdkInt = buildClass.GetStatic<int>("SDK_INT");
            // The comparison is strict: API level 18 (Android 4.3) counts as not weak, while 17
            // counts as weak.
            return sdkInt < 18;
        }
    }

    /// <summary>
    /// Maps a hero id to its display name by testing ids one after another. Each id from 8 through
    /// 207 has exactly one name, 200 entries in all. Any other id, including 0 to 7, negatives and
    /// anything past 207, returns string.Empty rather than throwing, so callers should treat an
    /// empty result as an unknown hero.
    /// </summary>
    public static string GetHeroNameById(int heroId)
    {
        // Starts empty so that an id matching no branch below falls through to the final return
        // with an empty name.
        string heroName = string.Empty;

        // Branches test ids in ascending order, each one greater than the last, and at most one of
        // them assigns. For example, id 9 fails the first test, matches the second and skips the
        // rest. The number of comparisons grows with the id, so id 207 is reached only after 200
        // tests.
        if (heroId == 8)
        {
            heroName = "Ninja Shadow";
        }
        else if (heroId == 9)
        {
            heroName = "Red Nose";
        }
        else if (heroId == 10)
        {
            heroName = "Basket Shot";
        }
        else if (heroId == 11)
        {
            heroName = "Zombie Boy";
        }
        else if (heroId == 12)
        {
            heroName = "Cowboy Gun";
        }
        else if (heroId == 13)
        {
            heroName = "Sir Tie";
        }
        else if (heroId == 14)
        {
            heroName = "Ball Kicker";
        }
        else if (heroId == 15)
        {
            heroName = "Blinky Blink";
        }
        else if (heroId == 16)
        {
            heroName = "Amusing Mike";
        }
        else if (heroId == 17)
        {
            heroName = "Sea Rover";
        }
        else if (heroId == 18)
        {
            heroName = "Silver Steel";
        }
        else if (heroId == 19)
        {
            heroName = "Al Ien";
        }
        else if (heroId == 20)
        {
            heroName = "Frankie Stein";
        }
        else if (heroId == 21)
        {
            heroName = "Tele Grapher";
        }
        else if (heroId == 22)
        {
            heroName = "Terry McFly";
        }
        else if (heroId == 23)
        {
            heroName = "Axe Warrior";
        }
        else if (heroId == 24)
        {
            heroName = "Joe Tacco";
        }
        else if (heroId == 25)
        {
            heroName = "Blue Rocket";
        }
        else if (heroId == 26)
        {
            heroName = "Pumpkin Hollow";
        }
        else if (heroId == 27)
        {
            heroName = "Day Tripper";
        }
        else if (heroId == 28)
        {
            heroName = "Angelo Sky";
        }
        else if (heroId == 29)
        {
            heroName = "Major Tom";
        }
        else if (heroId == 30)
        {
            heroName = "Teddy Plush";
        }
        else if (heroId == 31)
        {
            heroName = "Damian Temp";
        }
        else if (heroId == 32)
        {
            heroName = "Eye Hole";
        }
        else if (heroId == 33)
        {
            heroName = "Brave Arrow";
        }
        else if (heroId == 34)
        {
            heroName = "Dark Reaper";
        }
        else if (heroId == 35)
        {
            heroName = "Magic Hat";
        }
        else if (heroId == 36)
        {
            heroName = "Jar Head";
        }
        else if (heroId == 37)
        {
            heroName = "Mystery Man";
        }
        else if (heroId == 38)
        {
            heroName = "James Guard";
        }
        else if (heroId == 39)
        {
            heroName = "Bull Dog";
        }
        else if (heroId == 40)
        {
            heroName = "Sniper Goal";
        }
        else if (heroId == 41)
        {
            heroName = "Clever Joker";
        }
        else if (heroId == 42)
        {
            heroName = "Betty Bacon";
        }
        else if (heroId == 43)
        {
            heroName = "Blake Hooligan";
        }
        else if (heroId == 44)
        {
            heroName = "Bright Clue";
        }
        else if (heroId == 45)
        {
            heroName = "English Tea";
        }
        else if (heroId == 46)
        {
            heroName = "Cop Shop";
        }
        else if (heroId == 47)
        {
            heroName = "Benny Planter";
        }
        else if (heroId == 48)
        {
            heroName = "Blue Jacket";
        }
        else if (heroId == 49)
        {
            heroName = "Elly Crown";
        }
        else if (heroId == 50)
        {
            heroName = "Katy Black";
        }
        else if (heroId == 51)
        {
            heroName = "Hai Chang";
        }
        else if (heroId == 52)
        {
            heroName = "Cleo Jevel";
        }
        else if (heroId == 53)
        {
            heroName = "Jingle Dust";
        }
        else if (heroId == 54)
        {
            heroName = "Miyagi San";
        }
        else if (heroId == 55)
        {
            heroName = "Lisa Care";
        }
        else if (heroId == 56)
        {
            heroName = "Fast Lock";
        }
        else if (heroId == 57)
        {
            heroName = "Vicky Blade";
        }
        else if (heroId == 58)
        {
            heroName = "Paloma Anders";
        }
        else if (heroId == 59)
        {
            heroName = "Truck Driver";
        }
        else if (heroId == 60)
        {
            heroName = "Proud Eagle";
        }
        else if (heroId == 61)
        {
            heroName = "Flower Kid";
        }
        else if (heroId == 62)
        {
            heroName = "Donald Farmer";
        }
        else if (heroId == 63)
        {
            heroName = "Saloon Dancer";
        }
        else if (heroId == 64)
        {
            heroName = "Dean Pilot";
        }
        else if (heroId == 65)
        {
            heroName = "Grill Burger";
        }
        else if (heroId == 66)
        {
            heroName = "Dragon Chin";
        }
        else if (heroId == 67)
        {
            heroName = "George Forester";
        }
        else if (heroId == 68)
        {
            heroName = "Agent Roger";
        }
        else if (heroId == 69)
        {
            heroName = "Lady Liberty";
        }
        else if (heroId == 70)
        {
            heroName = "President Coin";
        }
        else if (heroId == 71)
        {
            heroName = "Rob Cope";
        }
        else if (heroId == 72)
        {
            heroName = "Mary Lin";
        }
        else if (heroId == 73)
        {
            heroName = "John Invincible";
        }
        else if (heroId == 74)
        {
            heroName = "Fantastic Jenny";
        }
        else if (heroId == 75)
        {
            heroName = "Moto Harry";
        }
        else if (heroId == 76)
        {
            heroName = "Rock Roll";
        }
        else if (heroId == 77)
        {
            heroName = "Kenny Strike";
        }
        else if (heroId == 78)
        {
            heroName = "Amrit Wilson";
        }
        else if (heroId == 79)
        {
            heroName = "Guthor Conquerer";
        }
        else if (heroId == 80)
        {
            heroName = "Elfen Myth";
        }
        else if (heroId == 81)
        {
            heroName = "Melvin Spell";
        }
        else if (heroId == 82)
        {
            heroName = "Anny Ginger";
        }
        else if (heroId == 83)
        {
            heroName = "Albert McSquare";
        }
        else if (heroId == 84)
        {
            heroName = "Water Flow";
        }
        else if (heroId == 85)
        {
            heroName = "Fire Mistress";
        }
        else if (heroId == 86)
        {
            heroName = "Wild Nature";
        }
        else if (heroId == 87)
        {
            heroName = "Electric Caster";
        }
        else if (heroId == 88)
        {
            // From id 88 onward the entries are mostly single words or short labels rather than
            // two-part names. The lookup works the same way for them.
            heroName = "Emperor";
        }
        else if (heroId == 89)
        {
            heroName = "Grandma";
        }
        else if (heroId == 90)
        {
            heroName = "Kimono";
        }
        else if (heroId == 91)
        {
            heroName = "Kungfu";
        }
        else if (heroId == 92)
        {
            heroName = "Latex";
        }
        else if (heroId == 93)
        {
            heroName = "Oldman";
        }
        else if (heroId == 94)
        {
            heroName = "Panda";
        }
        else if (heroId == 95)
        {
            heroName = "Suit";
        }
        else if (heroId == 96)
        {
            heroName = "Umbrella";
        }
        else if (heroId == 97)
        {
            heroName = "Warrior";
        }
        else if (heroId == 98)
        {
            heroName = "Blob";
        }
        else if (heroId == 99)
        {
            heroName = "Cyclops";
        }
        else if (heroId == 100)
        {
            heroName = "Dracula";
        }
        else if (heroId == 101)
        {
            heroName = "Evil Queen";
        }
        else if (heroId == 102)
        {
            heroName = "Franken Bride";
        }
        else if (heroId == 103)
        {
            heroName = "Ghost";
        }
        else if (heroId == 104)
        {
            heroName = "Gnome";
        }
        else if (heroId == 105)
        {
            heroName = "Ghotic";
        }
        else if (heroId == 106)
        {
            heroName = "Invisible";
        }
        else if (heroId == 107)
        {
            heroName = "Medusa";
        }
        else if (heroId == 108)
        {
            heroName = "Minotaur";
        }
        else if (heroId == 109)
        {
            heroName = "Mummy";
        }
        else if (heroId == 110)
        {
            heroName = "Reptillan";
        }
        else if (heroId == 111)
        {
            heroName = "Ring Girl";
        }
        else if (heroId == 112)
        {
            heroName = "Skeleton";
        }
        else if (heroId == 113)
        {
            heroName = "Slender Man";
        }
        else if (heroId == 114)
        {
            heroName = "Spider";
        }
        else if (heroId == 115)
        {
            heroName = "Vampire";
        }
        else if (heroId == 116)
        {
            heroName = "Wolf";
        }
        else if (heroId == 117)
        {
            heroName = "Witch";
        }
        else if (heroId == 118)
        {
            heroName = "Yeti";
        }
        else if (heroId == 119)
        {
            heroName = "Zombie";
        }
        else if (heroId == 120)
        {
            heroName = "Artist";
        }
        else if (heroId == 121)
        {
            heroName = "Builder";
        }
        else if (heroId == 122)
        {
            heroName = "Businnes Woman";
        }
        else if (heroId == 123)
        {
            heroName = "Chimney Sweep";
        }
        else if (heroId == 124)
        {
            heroName = "Fire Man";
        }
        else if (heroId == 125)
        {
            heroName = "Handy Man";
        }
        else if (heroId == 126)
        {
            heroName = "Judge";
        }
        else if (heroId == 127)
        {
            heroName = "Lumber Jack";
        }
        else if (heroId == 128)
        {
            heroName = "Maid";
        }
        else if (heroId == 129)
        {
            heroName = "Mime";
        }
        else if (heroId == 130)
        {
            heroName = "Miner";
        }
        else if (heroId == 131)
        {
            heroName = "Nerd";
        }
        else if (heroId == 132)
        {
            heroName = "Pizza Boy";
        }
        else if (heroId == 133)
        {
            heroName = "Pilot";
        }
        else if (heroId == 134)
        {
            heroName = "Diver";
        }
        else if (heroId == 135)
        {
            heroName = "Singer";
        }
        else if (heroId == 136)
        {
            heroName = "Soldier";
        }
        else if (heroId == 137)
        {
            heroName = "Flight Atend";
        }
        else if (heroId == 138)
        {
            heroName = "Surgeon";
        }
        else if (heroId == 139)
        {
            heroName = "US Cop";
        }
        else if (heroId == 140)
        {
            heroName = "Alpinist";
        }
        else if (heroId == 141)
        {
            heroName = "Archeologist";
        }
        else if (heroId == 142)
        {
            heroName = "Baby";
        }
        else if (heroId == 143)
        {
            heroName = "Bettle Juice";
        }
        else if (heroId == 144)
        {
            heroName = "Charlie";
        }
        else if (heroId == 145)
        {
            heroName = "Cowgirl";
        }
        else if (heroId == 146)
        {
            heroName = "Cthulhu";
        }
        else if (heroId == 147)
        {
            heroName = "Fisherman";
        }
        else if (heroId == 148)
        {
            heroName = "Frogman";
        }
        else if (heroId == 149)
        {
            heroName = "Future Soldier";
        }
        else if (heroId == 150)
        {
            heroName = "Gladiator";
        }
        else if (heroId == 151)
        {
            heroName = "Green Mile";
        }
        else if (heroId == 152)
        {
            heroName = "Harpy";
        }
        else if (heroId == 153)
        {
            heroName = "Headless";
        }
        else if (heroId == 154)
        {
            heroName = "Horse";
        }
        else if (heroId == 155)
        {
            heroName = "House Wife";
        }
        else if (heroId == 156)
        {
            heroName = "Jane";
        }
        else if (heroId == 157)
        {
            heroName = "Jin";
        }
        else if (heroId == 158)
        {
            heroName = "Kabuki";
        }
        else if (heroId == 159)
        {
            heroName = "Kayan";
        }
        else if (heroId == 160)
        {
            heroName = "Magic";
        }
        else if (heroId == 161)
        {
            heroName = "Mariachi";
        }
        else if (heroId == 162)
        {
            heroName = "Mask";
        }
        else if (heroId == 163)
        {
            heroName = "Mech";
        }
        else if (heroId == 164)
        {
            heroName = "Muchalucha";
        }
        else if (heroId == 165)
        {
            heroName = "Napoleon";
        }
        else if (heroId == 166)
        {
            heroName = "Orc";
        }
        else if (heroId == 167)
        {
            heroName = "Pirate Girl";
        }
        else if (heroId == 168)
        {
            heroName = "Portier";
        }
        else if (heroId == 169)
        {
            heroName = "Prince";
        }
        else if (heroId == 170)
        {
            heroName = "RA";
        }
        else if (heroId == 171)
        {
            heroName = "Scot";
        }
        else if (heroId == 172)
        {
            heroName = "Senator";
        }
        else if (heroId == 173)
        {
            heroName = "Shaman";
        }
        else if (heroId == 174)
        {
            heroName = "Slavic";
        }
        else if (heroId == 175)
        {
            heroName = "Snake";
        }
        else if (heroId == 176)
        {
            heroName = "Torreador";
        }
        else if (heroId == 177)
        {
            heroName = "Vegaman";
        }
        else if (heroId == 178)
        {
            heroName = "Alladin";
        }
        else if (heroId == 179)
        {
            heroName = "Alexander";
        }
        else if (heroId == 180)
        {
            heroName = "Barbie";
        }
        else if (heroId == 181)
        {
            heroName = "Bee";
        }
        else if (heroId == 182)
        {
            heroName = "Bride";
        }
        else if (heroId == 183)
        {
            heroName = "Caveman";
        }
        else if (heroId == 184)
        {
            heroName = "Eskimo";
        }
        else if (heroId == 185)
        {
            heroName = "Fakir";
        }
        else if (heroId == 186)
        {
            heroName = "Fencer";
        }
        else if (heroId == 187)
        {
            heroName = "Geisha";
        }
        else if (heroId == 188)
        {
            heroName = "Ginger Bread";
        }
        else if (heroId == 189)
        {
            heroName = "Hawaii";
        }
        else if (heroId == 190)
        {
            heroName = "Hotdog";
        }
        else if (heroId == 191)
        {
            heroName = "King";
        }
        else if (heroId == 192)
        {
            heroName = "Mr T.";
        }
        else if (heroId == 193)
        {
            heroName = "Funk girl";
        }
        else if (heroId == 194)
        {
            heroName = "Rasta";
        }
        else if (heroId == 195)
        {
            heroName = "Robin Hood";
        }
        else if (heroId == 196)
        {
            heroName = "Shakespeare";
        }
        else if (heroId == 197)
        {
            heroName = "Skater";
        }
        else if (heroId == 198)
        {
            heroName = "Android";
        }
        else if (heroId == 199)
        {
            heroName = "Dr Jekyll";
        }
        else if (heroId == 200)
        {
            heroName = "Golden Man";
        }
        else if (heroId == 201)
        {
            heroName = "Joanne";
        }
        else if (heroId == 202)
        {
            heroName = "Lara";
        }
        else if (heroId == 203)
        {
            heroName = "Rapunzel";
        }
        else if (heroId == 204)
        {
            heroName = "Sailor";
        }
        else if (heroId == 205)
        {
            heroName = "Tavern Lady";
        }
        else if (heroId == 206)
        {
            heroName = "Wallman";
        }
        else if (heroId == 207)
        {
            // Id 207 is the highest mapped id. Because only the first matching branch assigns, a
            // repeated id in this chain would never reach its later name, so ids here need to stay
            // unique.
            heroName = "Zorro";
        }
        // Returns the name assigned by the matching branch, or the empty default when no branch
        // matched.
        return heroName;
    }

    /// <summary>
    /// Turns a country code into a small integer index by comparing it against a fixed list in
    /// order and returning at the first match. string.Equals compares ordinally and is
    /// case-sensitive, so "fr" does not match "FR". Matched codes give values from 0 to 39. Any
    /// code that is not listed returns 28.
    /// </summary>
    public static int GetCountryIndex(string code)
    {
        // Equals is called on the argument itself, so code must not be null. A null code throws
        // NullReferenceException before any comparison runs.
        if (code.Equals("AR"))
        {
            return 0;
        }
        if (code.Equals("AT"))
        {
            return 1;
        }
        if (code.Equals("BE"))
        {
            return 2;
        }
        if (code.Equals("CL"))
        {
            return 3;
        }
        if (code.Equals("FI"))
        {
            return 4;
        }
        if (code.Equals("AT"))
        {
            return 5;
        }
        if (code.Equals("IE"))
        {
            return 6;
        }
        if (code.Equals("IL"))
        {
            return 7;
        }
        if (code.Equals("NZ"))
        {
            return 8;
        }
        if (code.Equals("NO"))
        {
            return 9;
        }
        if (code.Equals("PH"))
        {
            return 10;
        }
        if (code.Equals("PT"))
        {
            return 11;
        }
        if (code.Equals("SA"))
        {
            return 12;
        }
        if (code.Equals("SG"))
        {
            return 13;
        }
        if (code.Equals("SZ"))
        {
            return 14;
        }
        if (code.Equals("TH"))
        {
            return 15;
        }
        if (code.Equals("AE"))
        {
            return 16;
        }
        if (code.Equals("VN"))
        {
            return 17;
        }
        if (code.Equals("AU"))
        {
            return 18;
        }
        if (code.Equals("BR"))
        {
            return 19;
        }
        if (code.Equals("CA"))
        {
            return 20;
        }
        if (code.Equals("DK"))
        {
            return 21;
        }
        if (code.Equals("IN"))
        {
            return 22;
        }
        if (code.Equals("IT"))
        {
            return 23;
        }
        if (code.Equals("MX"))
        {
            return 24;
        }
        if (code.Equals("NL"))
        {
            return 25;
        }
        if (code.Equals("SE"))
        {
            return 26;
        }
        if (code.Equals("TW"))
        {
            return 27;
        }
        if (code.Equals("US"))
        {
            return 28;
        }
        if (code.Equals("CN"))
        {
            return 29;
        }
        if (code.Equals("GB"))
        {
            return 30;
        }
        // For example, "FR" fails the 31 tests above and returns 31 here, without evaluating any
        // later test.
        if (code.Equals("FR"))
        {
            return 31;
        }
        if (code.Equals("DE"))
        {
            return 32;
        }
        if (code.Equals("ID"))
        {
            return 33;
        }
        if (code.Equals("JP"))
        {
            return 34;
        }
        if (code.Equals("KR"))
        {
            return 35;
        }
        if (code.Equals("PL"))
        {
            return 36;
        }
        if (code.Equals(""))
        {
            return 37;
        }
        if (code.Equals("RU"))
        {
            return 38;
        }
        if (code.Equals("ES"))
        {
            return 39;
        }

        // This fallback covers any code not listed, such as "ZZ" or a lower-case code. It shares
        // index 28 with "US", so callers cannot tell an unknown code from "US" by the result
        // alone.
        return 28;
    }
}
