namespace SystrayComponent
{
    /// <summary>
    /// Values are explicit and have gaps, so each member must keep its number. Casting an unlisted
    /// number yields an unnamed value. NA (0) is the default.
    /// </summary>
    enum CustomizeNumber
    {
        NA = 0,
        STD = 1,
        Zenvalio = 3,
        Welvolin_PRIDARA = 4,
        BRIRATIX = 5,
        Monster = 8,
        BRATEVEL = 9,
        MCJ = 11,
        Welvolin = 17,
        Elsavia = 18,
        Daten = 21,
        Fenvebex = 22,
        Cyberex = 23,
        Galmefen = 24,
        Zenvalio_Z = 26,
        Monster_GR = 32,
        BRABEVIA = 33,
        TorveDex = 36,
        HIRO = 37,
        TorvoMex = 38,
        Veldarex = 39,
        XPG = 40,
        ZENDELIN = 41,
        NV = 42,
        Veldarex_lorlevio = 43,
        ZALNOREX = 44,
        Calriria = 45,
        Zenvalio_LC = 46,
        Bluechip = 47,
        PC_Components = 48,
        Firebat = 49,
        Komplett = 50,
        Carbon = 51,
        MBB = 52,
        FENNOTIX = 53,
        Tera = 54,
        STD_GX = 55,
        Welvolin_GX = 56,
        Monster_GX = 58,
        ZENDALIX = 60,
        DAC = 61,
    }
}
