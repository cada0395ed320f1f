namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="Currency", Namespace="http://cytetia.com/api")]
    public enum Currency : long
    {
        [EnumMember]
        USD = 1L,
        [EnumMember]
        EUR = 2L,
        [EnumMember]
        JPY = 3L,
        [EnumMember]
        GBP = 4L,
        [EnumMember]
        AUD = 5L,
        [EnumMember]
        HKD = 6L,
        [EnumMember]
        TWD = 7L,
        [EnumMember]
        CNY = 8L,
        [EnumMember]
        ILS = 9L,
        [EnumMember]
        CAD = 10L,
        [EnumMember]
        AED = 11L,
        [EnumMember]
        AFN = 12L,
        [EnumMember]
        ALL = 13L,
        [EnumMember]
        AMD = 14L,
        [EnumMember]
        ANG = 15L,
        [EnumMember]
        AOA = 16L,
        [EnumMember]
        ARS = 17L,
        [EnumMember]
        AWG = 18L,
        [EnumMember]
        AZN = 19L,
        [EnumMember]
        BAM = 20L,
        [EnumMember]
        BBD = 21L,
        [EnumMember]
        BDT = 22L,
        [EnumMember]
        BGN = 23L,
        [EnumMember]
        BHD = 24L,
        [EnumMember]
        BIF = 25L,
        [EnumMember]
        BMD = 26L,
        [EnumMember]
        BND = 27L,
        [EnumMember]
        BOB = 28L,
        [EnumMember]
        BRL = 29L,
        [EnumMember]
        BSD = 30L,
        [EnumMember]
        BTN = 31L,
        [EnumMember]
        BWP = 32L,
        [EnumMember]
        BYR = 33L,
        [EnumMember]
        BZD = 34L,
        [EnumMember]
        CDF = 35L,
        [EnumMember]
        CHF = 36L,
        [EnumMember]
        CLF = 37L,
        [EnumMember]
        CLP = 38L,
        [EnumMember]
        COP = 39L,
        [EnumMember]
        COU = 40L,
        [EnumMember]
        CRC = 41L,
        [EnumMember]
        CUP = 42L,
        [EnumMember]
        CVE = 43L,
        [EnumMember]
        CZK = 44L,
        [EnumMember]
        DJF = 45L,
        [EnumMember]
        DKK = 46L,
        [EnumMember]
        DOP = 47L,
        [EnumMember]
        DZD = 48L,
        [EnumMember]
        EEK = 49L,
        [EnumMember]
        EGP = 50L,
        [EnumMember]
        ERN = 51L,
        [EnumMember]
        ETB = 52L,
        [EnumMember]
        FJD = 53L,
        [EnumMember]
        FKP = 54L,
        [EnumMember]
        GEL = 55L,
        [EnumMember]
        GHS = 56L,
        [EnumMember]
        GIP = 57L,
        [EnumMember]
        GMD = 58L,
        [EnumMember]
        GNF = 59L,
        [EnumMember]
        GTQ = 60L,
        [EnumMember]
        GYD = 61L,
        [EnumMember]
        HNL = 62L,
        [EnumMember]
        HRK = 63L,
        [EnumMember]
        HTG = 64L,
        [EnumMember]
        HUF = 65L,
        [EnumMember]
        IDR = 66L,
        [EnumMember]
        INR = 67L,
        [EnumMember]
        IQD = 68L,
        [EnumMember]
        IRR = 69L,
        [EnumMember]
        ISK = 70L,
        [EnumMember]
        JMD = 71L,
        [EnumMember]
        JOD = 72L,
        [EnumMember]
        KES = 73L,
        [EnumMember]
        KGS = 74L,
        [EnumMember]
        KHR = 75L,
        [EnumMember]
        KMF = 76L,
        [EnumMember]
        KPW = 77L,
        [EnumMember]
        KRW = 78L,
        [EnumMember]
        KWD = 79L,
        [EnumMember]
        KYD = 80L,
        [EnumMember]
        KZT = 81L,
        [EnumMember]
        LAK = 82L,
        [EnumMember]
        LBP = 83L,
        [EnumMember]
        LKR = 84L,
        [EnumMember]
        LRD = 85L,
        [EnumMember]
        LSL = 86L,
        [EnumMember]
        LTL = 87L,
        [EnumMember]
        LVL = 88L,
        [EnumMember]
        LYD = 89L,
        [EnumMember]
        MAD = 90L,
        [EnumMember]
        MDL = 91L,
        [EnumMember]
        MGA = 92L,
        [EnumMember]
        MKD = 93L,
        [EnumMember]
        MMK = 94L,
        [EnumMember]
        MNT = 95L,
        [EnumMember]
        MOP = 96L,
        [EnumMember]
        MRO = 97L,
        [EnumMember]
        MUR = 98L,
        [EnumMember]
        MVR = 99L,
        [EnumMember]
        MWK = 100L,
        [EnumMember]
        MXN = 101L,
        [EnumMember]
        MYR = 102L,
        [EnumMember]
        MZN = 103L,
        [EnumMember]
        NAD = 104L,
        [EnumMember]
        NGN = 105L,
        [EnumMember]
        NIO = 106L,
        [EnumMember]
        NOK = 107L,
        [EnumMember]
        NPR = 108L,
        [EnumMember]
        NZD = 109L,
        [EnumMember]
        OMR = 110L,
        [EnumMember]
        PAB = 111L,
        [EnumMember]
        PEN = 112L,
        [EnumMember]
        PGK = 113L,
        [EnumMember]
        PHP = 114L,
        [EnumMember]
        PKR = 115L,
        [EnumMember]
        PLN = 116L,
        [EnumMember]
        PYG = 117L,
        [EnumMember]
        QAR = 118L,
        [EnumMember]
        RON = 119L,
        [EnumMember]
        RSD = 120L,
        [EnumMember]
        RUB = 121L,
        [EnumMember]
        RWF = 122L,
        [EnumMember]
        SAR = 123L,
        [EnumMember]
        SBD = 124L,
        [EnumMember]
        SCR = 125L,
        [EnumMember]
        SDG = 126L,
        [EnumMember]
        SEK = 127L,
        [EnumMember]
        SGD = 128L,
        [EnumMember]
        SHP = 129L,
        [EnumMember]
        SKK = 130L,
        [EnumMember]
        SLL = 131L,
        [EnumMember]
        SOS = 132L,
        [EnumMember]
        SRD = 133L,
        [EnumMember]
        STD = 134L,
        [EnumMember]
        SYP = 135L,
        [EnumMember]
        SZL = 136L,
        [EnumMember]
        THB = 137L,
        [EnumMember]
        TJS = 138L,
        [EnumMember]
        TMM = 139L,
        [EnumMember]
        TND = 140L,
        [EnumMember]
        TOP = 141L,
        [EnumMember]
        TRY = 142L,
        [EnumMember]
        TTD = 143L,
        [EnumMember]
        TZS = 144L,
        [EnumMember]
        UAH = 145L,
        [EnumMember]
        UGX = 146L,
        [EnumMember]
        UYU = 147L,
        [EnumMember]
        UZS = 148L,
        [EnumMember]
        VEF = 149L,
        [EnumMember]
        VND = 150L,
        [EnumMember]
        VUV = 151L,
        [EnumMember]
        WST = 152L,
        [EnumMember]
        XAF = 153L,
        [EnumMember]
        XCD = 154L,
        [EnumMember]
        XOF = 155L,
        [EnumMember]
        XPF = 156L,
        [EnumMember]
        YER = 157L,
        [EnumMember]
        ZAR = 158L,
        [EnumMember]
        ZMK = 159L,
        [EnumMember]
        ZWD = 160L,
        [EnumMember]
        RUR = 161L
    }
}
