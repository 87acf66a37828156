/*
 * Static lookup tables for team data. The per-team arrays run in parallel, so one team index
 * selects a team's name, flag code and uniform, while a shorter pair of parallel arrays covers
 * online uniforms.
 */
using UnityEngine;

public class Constants
{
    public static readonly int IPHONE = 1;
    public static readonly int ANDROID = 2;

    /// <summary>
    /// Flags, uniforms, Teams_en and Teams_tr each hold exactly TEAM_COUNT (32) entries, so adding
    /// or removing a team means editing all four at the same index.
    /// </summary>
    public static readonly int TEAM_COUNT = 32;
    public static readonly int MATCH_COUNT = 48;

    /// <summary>
    /// Eight group letters; with 32 teams that makes 4 teams per group.
    /// </summary>
    public static readonly string[] Groups = { "A" , "B" ,  "C" , "D", "E", "F", "G", "H"};

    /// <summary>
    /// Runs in parallel with online_codes, 24 entries each: one position names a uniform and its
    /// code, and the joker uniform at 0 pairs with an empty code.
    /// </summary>
    public static readonly string[] online_uniforms = {"joker", "argentyna", "belgia", "brazylia", "chile", "china", "kolumbia", "chorwacja",
                                                       "ekwador", "anglia", "francja", "niemcy", "grecja", "wlochy", "japan", "holandia",
                                                       "portugalia", "rosja", "korea", "hiszpania", "szwajcaria", "turcja", "usa", "urugwaj" };

    public static readonly string[] online_codes = {"", "AR", "BE", "BR", "CL", "CN", "CO", "HR", "EC", "UK", "FR", "DE", "GR", "IT", "JP", "NL",
                                                    "PT", "RU", "KR", "ES", "CH", "TR", "US", "UY"};

    /// <summary>
    /// Indexed like Teams_en; teams with no uniform of their own map to "joker", e.g. index 0
    /// (Algeria) and index 2 (Australia), while index 12 (England) gets "anglia".
    /// </summary>
    public static readonly string[] uniforms = {"joker", "argentyna", "joker", "belgia", "brazylia", "joker", "chile", "china", "kolumbia", "joker",
                                                "chorwacja", "ekwador", "anglia", "francja", "niemcy", "joker", "grecja", "joker", "joker", "wlochy",
                                                "japan", "joker", "holandia", "joker", "portugalia", "rosja", "korea", "hiszpania", "szwajcaria", "turcja",
                                                "usa", "urugwaj"};

    /// <summary>
    /// Two-letter codes in team order; e.g. index 12 is England with "UK", the same code
    /// online_codes pairs with the anglia uniform.
    /// </summary>
    public static readonly string[] Flags = {"DZ", "AR", "AU", "BE", "BR", "CM", "CL", "CN", "CO", "CR", "HR", "EC", "UK", "FR", "DE", "GH", "GR", "HN",
                            "IR", "IT", "JP", "MX", "NL", "NG", "PT", "RU", "KR", "ES", "CH", "TR", "US", "UY"};

    public static readonly string[] Teams_en = {"Algeria", "Argentina", "Australia", "Belgium", "Brazil", "Cameroon", "Chile", "China", "Colombia",
                                    "Costa Rica", "Croatia", "Ecuador", "England", "France", "Germany", "Ghana", "Greece", "Honduras",
                                    "Iran", "Italy", "Japan", "Mexico", "Netherlands", "Nigeria", "Portugal", "Russia", "South Korea",
                                    "Spain", "Switzerland", "Turkey", "United States", "Uruguay"};

    /// <summary>
    /// Turkish team names in the same order as Teams_en, spelled with plain ASCII letters.
    /// </summary>
    public static readonly string[] Teams_tr = {"Cezayir", "Arjantin", "Avustralya", "Belcika", "Brezilya", "Kamerun", "Sili", "Cin", "Kolombiya",
                                    "Kosta Rika", "Hirvatistan", "Ekvador", "Ingiltere", "Fransa", "Almanya", "Gana", "Yunanistan", "Honduras",
                                    "Iran", "Italya", "Japonya", "Meksika", "Hollanda", "Nijerya", "Portekiz", "Rusya", "Guney Kore",
                                    "Ispanya", "Isvicre", "Turkiye", "Amerika", "Uruguay"};




    /// <summary>
    /// 30 player names; this list does not follow the team index order.
    /// </summary>
    public static readonly string[] Names = {"Francis", "Antwan", "Fernando", "Pedro",
                                            "Andrew", "Adrian", "Jeffery", "Norris",
                                            "Cesar", "Dante", "Anton", "Edwin",
                                            "Colton", "Victor", "Sherman", "Efrain",
                                            "Cyril", "Brenton", "Blake", "Ricardo",
                                            "Ronald", "Ronny", "Charlie", "Barney",
                                            "Lenard", "Wayne", "Eugene", "James",
                                            "Stark", "David"};

}
