using UnityEngine;

/// <summary>
/// Static lookups used by gameplay code. No state is kept between calls.
/// </summary>
public class Helper
{
    /// <summary>
    /// Reads Build.VERSION.SDK_INT through the Java bridge, so it needs the Android Java runtime to
    /// be present.
    /// </summary>
    public static bool IsWeakDevice()
    {
        // The using block disposes the Java class reference once the value is read, so repeated
        // calls do not pile up JNI references.
        using (AndroidJavaClass buildClass = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            int sdkInt = buildClass.GetStatic<int>("SDK_INT");
            // Devices that report an API level below 18 count as weak. For example, 17 returns
            // true and 18 returns false.
            return sdkInt < 18;
        }
    }

    /// <summary>
    /// Maps a hero number to its display name. Numbers 8 through 207 each have one name. Anything
    /// outside that range, including 0 to 7 and negatives, returns an empty string instead of
    /// throwing, so callers should treat an empty result as unknown.
    /// </summary>
    public static string GetHeroNameById(int heroId)
    {
        // Stays empty unless one of the branches below matches.
        string addLine = string.Empty;

        if (heroId == 8)
        {
            addLine = "Ninja Shadow";
        }
        else if (heroId == 9)
        {
            addLine = "Red Nose";
        }
        else if (heroId == 10)
        {
            addLine = "Basket Shot";
        }
        else if (heroId == 11)
        {
            addLine = "Zombie Boy";
        }
        else if (heroId == 12)
        {
            addLine = "Cowboy Gun";
        }
        else if (heroId == 13)
        {
            addLine = "Sir Tie";
        }
        else if (heroId == 14)
        {
            addLine = "Ball Kicker";
        }
        else if (heroId == 15)
        {
            addLine = "Blinky Blink";
        }
        else if (heroId == 16)
        {
            addLine = "Amusing Mike";
        }
        else if (heroId == 17)
        {
            addLine = "Sea Rover";
        }
        else if (heroId == 18)
        {
            addLine = "Silver Steel";
        }
        else if (heroId == 19)
        {
            addLine = "Al Ien";
        }
        else if (heroId == 20)
        {
            addLine = "Frankie Stein";
        }
        else if (heroId == 21)
        {
            addLine = "Tele Grapher";
        }
        else if (heroId == 22)
        {
            addLine = "Terry McFly";
        }
        else if (heroId == 23)
        {
            addLine = "Axe Warrior";
        }
        else if (heroId == 24)
        {
            addLine = "Joe Tacco";
        }
        else if (heroId == 25)
        {
            addLine = "Blue Rocket";
        }
        else if (heroId == 26)
        {
            addLine = "Pumpkin Hollow";
        }
        else if (heroId == 27)
        {
            addLine = "Day Tripper";
        }
        else if (heroId == 28)
        {
            addLine = "Angelo Sky";
        }
        else if (heroId == 29)
        {
            addLine = "Major Tom";
        }
        else if (heroId == 30)
        {
            addLine = "Teddy Plush";
        }
        else if (heroId == 31)
        {
            addLine = "Damian Temp";
        }
        else if (heroId == 32)
        {
            addLine = "Eye Hole";
        }
        else if (heroId == 33)
        {
            addLine = "Brave Arrow";
        }
        else if (heroId == 34)
        {
            addLine = "Dark Reaper";
        }
        else if (heroId == 35)
        {
            addLine = "Magic Hat";
        }
        else if (heroId == 36)
        {
            addLine = "Jar Head";
        }
        else if (heroId == 37)
        {
            addLine = "Mystery Man";
        }
        else if (heroId == 38)
        {
            addLine = "James Guard";
        }
        else if (heroId == 39)
        {
            addLine = "Bull Dog";
        }
        else if (heroId == 40)
        {
            addLine = "Sniper Goal";
        }
        else if (heroId == 41)
        {
            addLine = "Clever Joker";
        }
        else if (heroId == 42)
        {
            addLine = "Betty Bacon";
        }
        else if (heroId == 43)
        {
            addLine = "Blake Hooligan";
        }
        else if (heroId == 44)
        {
            addLine = "Bright Clue";
        }
        else if (heroId == 45)
        {
            addLine = "English Tea";
        }
        else if (heroId == 46)
        {
            addLine = "Cop Shop";
        }
        else if (heroId == 47)
        {
            addLine = "Benny Planter";
        }
        else if (heroId == 48)
        {
            addLine = "Blue Jacket";
        }
        else if (heroId == 49)
        {
            addLine = "Elly Crown";
        }
        else if (heroId == 50)
        {
            addLine = "Katy Black";
        }
        else if (heroId == 51)
        {
            addLine = "Hai Chang";
        }
        else if (heroId == 52)
        {
            addLine = "Cleo Jevel";
        }
        else if (heroId == 53)
        {
            addLine = "Jingle Dust";
        }
        else if (heroId == 54)
        {
            addLine = "Miyagi San";
        }
        else if (heroId == 55)
        {
            addLine = "Lisa Care";
        }
        else if (heroId == 56)
        {
            addLine = "Fast Lock";
        }
        else if (heroId == 57)
        {
            addLine = "Vicky Blade";
        }
        else if (heroId == 58)
        {
            addLine = "Paloma Anders";
        }
        else if (heroId == 59)
        {
            addLine = "Truck Driver";
        }
        else if (heroId == 60)
        {
            addLine = "Proud Eagle";
        }
        else if (heroId == 61)
        {
            addLine = "Flower Kid";
        }
        else if (heroId == 62)
        {
            addLine = "Donald Farmer";
        }
        else if (heroId == 63)
        {
            addLine = "Saloon Dancer";
        }
        else if (heroId == 64)
        {
            addLine = "Dean Pilot";
        }
        else if (heroId == 65)
        {
            addLine = "Grill Burger";
        }
        else if (heroId == 66)
        {
            addLine = "Dragon Chin";
        }
        else if (heroId == 67)
        {
            addLine = "George Forester";
        }
        else if (heroId == 68)
        {
            addLine = "Agent Roger";
        }
        else if (heroId == 69)
        {
            addLine = "Lady Liberty";
        }
        else if (heroId == 70)
        {
            addLine = "President Coin";
        }
        else if (heroId == 71)
        {
            addLine = "Rob Cope";
        }
        else if (heroId == 72)
        {
            addLine = "Mary Lin";
        }
        else if (heroId == 73)
        {
            addLine = "John Invincible";
        }
        else if (heroId == 74)
        {
            addLine = "Fantastic Jenny";
        }
        else if (heroId == 75)
        {
            addLine = "Moto Harry";
        }
        else if (heroId == 76)
        {
            addLine = "Rock Roll";
        }
        else if (heroId == 77)
        {
            addLine = "Kenny Strike";
        }
        else if (heroId == 78)
        {
            addLine = "Amrit Wilson";
        }
        else if (heroId == 79)
        {
            addLine = "Guthor Conquerer";
        }
        else if (heroId == 80)
        {
            addLine = "Elfen Myth";
        }
        else if (heroId == 81)
        {
            addLine = "Melvin Spell";
        }
        else if (heroId == 82)
        {
            addLine = "Anny Ginger";
        }
        else if (heroId == 83)
        {
            addLine = "Albert McSquare";
        }
        else if (heroId == 84)
        {
            addLine = "Water Flow";
        }
        else if (heroId == 85)
        {
            addLine = "Fire Mistress";
        }
        else if (heroId == 86)
        {
            addLine = "Wild Nature";
        }
        else if (heroId == 87)
        {
            addLine = "Electric Caster";
        }
        else if (heroId == 88)
        {
            addLine = "Emperor";
        }
        else if (heroId == 89)
        {
            addLine = "Grandma";
        }
        else if (heroId == 90)
        {
            addLine = "Kimono";
        }
        else if (heroId == 91)
        {
            addLine = "Kungfu";
        }
        else if (heroId == 92)
        {
            addLine = "Latex";
        }
        else if (heroId == 93)
        {
            addLine = "Oldman";
        }
        else if (heroId == 94)
        {
            addLine = "Panda";
        }
        else if (heroId == 95)
        {
            addLine = "Suit";
        }
        else if (heroId == 96)
        {
            addLine = "Umbrella";
        }
        else if (heroId == 97)
        {
            addLine = "Warrior";
        }
        else if (heroId == 98)
        {
            addLine = "Blob";
        }
        else if (heroId == 99)
        {
            addLine = "Cyclops";
        }
        else if (heroId == 100)
        {
            addLine = "Dracula";
        }
        else if (heroId == 101)
        {
            addLine = "Evil Queen";
        }
        else if (heroId == 102)
        {
            addLine = "Franken Bride";
        }
        else if (heroId == 103)
        {
            addLine = "Ghost";
        }
        else if (heroId == 104)
        {
            addLine = "Gnome";
        }
        else if (heroId == 105)
        {
            addLine = "Ghotic";
        }
        else if (heroId == 106)
        {
            addLine = "Invisible";
        }
        else if (heroId == 107)
        {
            addLine = "Medusa";
        }
        else if (heroId == 108)
        {
            addLine = "Minotaur";
        }
        else if (heroId == 109)
        {
            addLine = "Mummy";
        }
        else if (heroId == 110)
        {
            addLine = "Reptillan";
        }
        else if (heroId == 111)
        {
            addLine = "Ring Girl";
        }
        else if (heroId == 112)
        {
            addLine = "Skeleton";
        }
        else if (heroId == 113)
        {
            addLine = "Slender Man";
        }
        else if (heroId == 114)
        {
            addLine = "Spider";
        }
        else if (heroId == 115)
        {
            addLine = "Vampire";
        }
        else if (heroId == 116)
        {
            addLine = "Wolf";
        }
        else if (heroId == 117)
        {
            addLine = "Witch";
        }
        else if (heroId == 118)
        {
            addLine = "Yeti";
        }
        else if (heroId == 119)
        {
            addLine = "Zombie";
        }
        else if (heroId == 120)
        {
            addLine = "Artist";
        }
        else if (heroId == 121)
        {
            addLine = "Builder";
        }
        else if (heroId == 122)
        {
            addLine = "Businnes Woman";
        }
        else if (heroId == 123)
        {
            addLine = "Chimney Sweep";
        }
        else if (heroId == 124)
        {
            addLine = "Fire Man";
        }
        else if (heroId == 125)
        {
            addLine = "Handy Man";
        }
        else if (heroId == 126)
        {
            addLine = "Judge";
        }
        else if (heroId == 127)
        {
            addLine = "Lumber Jack";
        }
        else if (heroId == 128)
        {
            addLine = "Maid";
        }
        else if (heroId == 129)
        {
            addLine = "Mime";
        }
        else if (heroId == 130)
        {
            addLine = "Miner";
        }
        else if (heroId == 131)
        {
            addLine = "Nerd";
        }
        else if (heroId == 132)
        {
            addLine = "Pizza Boy";
        }
        else if (heroId == 133)
        {
            addLine = "Pilot";
        }
        else if (heroId == 134)
        {
            addLine = "Diver";
        }
        else if (heroId == 135)
        {
            addLine = "Singer";
        }
        else if (heroId == 136)
        {
            addLine = "Soldier";
        }
        else if (heroId == 137)
        {
            addLine = "Flight Atend";
        }
        else if (heroId == 138)
        {
            addLine = "Surgeon";
        }
        else if (heroId == 139)
        {
            addLine = "US Cop";
        }
        else if (heroId == 140)
        {
            addLine = "Alpinist";
        }
        else if (heroId == 141)
        {
            addLine = "Archeologist";
        }
        else if (heroId == 142)
        {
            addLine = "Baby";
        }
        else if (heroId == 143)
        {
            addLine = "Bettle Juice";
        }
        else if (heroId == 144)
        {
            addLine = "Charlie";
        }
        else if (heroId == 145)
        {
            addLine = "Cowgirl";
        }
        else if (heroId == 146)
        {
            addLine = "Cthulhu";
        }
        else if (heroId == 147)
        {
            addLine = "Fisherman";
        }
        else if (heroId == 148)
        {
            addLine = "Frogman";
        }
        else if (heroId == 149)
        {
            addLine = "Future Soldier";
        }
        else if (heroId == 150)
        {
            addLine = "Gladiator";
        }
        else if (heroId == 151)
        {
            addLine = "Green Mile";
        }
        else if (heroId == 152)
        {
            addLine = "Harpy";
        }
        else if (heroId == 153)
        {
            addLine = "Headless";
        }
        else if (heroId == 154)
        {
            addLine = "Horse";
        }
        else if (heroId == 155)
        {
            addLine = "House Wife";
        }
        else if (heroId == 156)
        {
            addLine = "Jane";
        }
        else if (heroId == 157)
        {
            addLine = "Jin";
        }
        else if (heroId == 158)
        {
            addLine = "Kabuki";
        }
        else if (heroId == 159)
        {
            addLine = "Kayan";
        }
        else if (heroId == 160)
        {
            addLine = "Magic";
        }
        else if (heroId == 161)
        {
            addLine = "Mariachi";
        }
        else if (heroId == 162)
        {
            addLine = "Mask";
        }
        else if (heroId == 163)
        {
            addLine = "Mech";
        }
        else if (heroId == 164)
        {
            addLine = "Muchalucha";
        }
        else if (heroId == 165)
        {
            addLine = "Napoleon";
        }
        else if (heroId == 166)
        {
            addLine = "Orc";
        }
        else if (heroId == 167)
        {
            addLine = "Pirate Girl";
        }
        else if (heroId == 168)
        {
            addLine = "Portier";
        }
        else if (heroId == 169)
        {
            addLine = "Prince";
        }
        else if (heroId == 170)
        {
            addLine = "RA";
        }
        else if (heroId == 171)
        {
            addLine = "Scot";
        }
        else if (heroId == 172)
        {
            addLine = "Senator";
        }
        else if (heroId == 173)
        {
            addLine = "Shaman";
        }
        else if (heroId == 174)
        {
            addLine = "Slavic";
        }
        else if (heroId == 175)
        {
            addLine = "Snake";
        }
        else if (heroId == 176)
        {
            addLine = "Torreador";
        }
        else if (heroId == 177)
        {
            addLine = "Vegaman";
        }
        else if (heroId == 178)
        {
            addLine = "Alladin";
        }
        else if (heroId == 179)
        {
            addLine = "Alexander";
        }
        else if (heroId == 180)
        {
            addLine = "Barbie";
        }
        else if (heroId == 181)
        {
            addLine = "Bee";
        }
        else if (heroId == 182)
        {
            addLine = "Bride";
        }
        else if (heroId == 183)
        {
            addLine = "Caveman";
        }
        else if (heroId == 184)
        {
            addLine = "Eskimo";
        }
        else if (heroId == 185)
        {
            addLine = "Fakir";
        }
        else if (heroId == 186)
        {
            addLine = "Fencer";
        }
        else if (heroId == 187)
        {
            addLine = "Geisha";
        }
        else if (heroId == 188)
        {
            addLine = "Ginger Bread";
        }
        else if (heroId == 189)
        {
            addLine = "Hawaii";
        }
        else if (heroId == 190)
        {
            addLine = "Hotdog";
        }
        else if (heroId == 191)
        {
            addLine = "King";
        }
        else if (heroId == 192)
        {
            addLine = "Mr T.";
        }
        else if (heroId == 193)
        {
            addLine = "Funk girl";
        }
        else if (heroId == 194)
        {
            addLine = "Rasta";
        }
        else if (heroId == 195)
        {
            addLine = "Robin Hood";
        }
        else if (heroId == 196)
        {
            addLine = "Shakespeare";
        }
        else if (heroId == 197)
        {
            addLine = "Skater";
        }
        else if (heroId == 198)
        {
            addLine = "Android";
        }
        else if (heroId == 199)
        {
            addLine = "Dr Jekyll";
        }
        else if (heroId == 200)
        {
            addLine = "Golden Man";
        }
        else if (heroId == 201)
        {
            addLine = "Joanne";
        }
        else if (heroId == 202)
        {
            addLine = "Lara";
        }
        else if (heroId == 203)
        {
            addLine = "Rapunzel";
        }
        else if (heroId == 204)
        {
            addLine = "Sailor";
        }
        else if (heroId == 205)
        {
            addLine = "Tavern Lady";
        }
        else if (heroId == 206)
        {
            addLine = "Wallman";
        }
        else if (heroId == 207)
        {
            addLine = "Zorro";
        }
        // Each branch tests one exact number, so the order of the branches does not change the
        // result. A new hero needs a new branch with its number.
        return addLine;
    }

    /// <summary>
    /// Maps a two-letter country code to a list position from 0 to 39. The comparison is ordinal
    /// and case sensitive, so "us" does not match "US" and falls through to the default. Equals is
    /// called on the code itself, so a null code throws NullReferenceException at the first check.
    /// </summary>
    public static int GetCountryIndex(string code)
    {
        // Checks run from top to bottom and the first match returns. When a code is tested more
        // than once, only its first check can ever be reached.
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
        // An empty code has its own position and does not fall through to the default.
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

        // Any code not listed falls back to 28, the same position that "US" gets.
        return 28;
    }
}
