/*
 * Loads a tab-separated store catalogue of up to 20 purchasable packs and answers lookups about
 * it. setupExchange must run first: it picks one of two text resources, parses each returned line
 * into an exchangeData row in file order, and counts rows per type. Most lookups take a zero-based
 * position among the rows of one type (coins, tokens or special) and rescan the array from the
 * start, so row order in the file defines pack numbers. The amount methods add a percentage bonus
 * for packs above tier 1, using sale and offer flags from PlayerProgress. The instance is reached
 * through the static comp, which Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using Dravevia;

public class Exchange : MonoBehaviour
{
    private TextAsset WBCW_Exchange;

    /// <summary>
    /// Capacity is fixed at 20 rows; a 21st parsed line indexes past the end and throws
    /// IndexOutOfRangeException.
    /// </summary>
    private exchangeData[] exchangedata = new exchangeData[20];
    /// <summary>
    /// Rows parsed by the last setupExchange call; every scan stops here, so before setup all
    /// lookups fall through to their default results.
    /// </summary>
    private int numItems;
    /// <summary>
    /// Per-type counts, each incremented in the parse switch; rows of an unrecognised type count
    /// toward numItems but toward none of these.
    /// </summary>
    private int numCoinItems;
    private int numTokenItems;
    private int numSpecialItems;
    public enum exchangeType { No_Type, Buy_Coins, Buy_Tokens, Buy_Special };
    /// <summary>
    /// One catalogue row, filled from fields 2 to 8 of a line in that order; baseamount and
    /// extrafree are 0 when their text fails to parse.
    /// </summary>
    public struct exchangeData
    {
        public exchangeType type;
        public string pricetier;
        public string currency;
        public string itemID;
        public int baseamount;
        public int extrafree;
        public string name;
        public string name2;
    }

    // ---- Singleton -----
    static Exchange m_component = null;
    /// <summary>
    /// Null until some Exchange runs Awake; if several instances exist, the last one to wake
    /// replaces the others.
    /// </summary>
    public static Exchange comp
    {
        get
        {
            return m_component;
        }
    }

    void Awake()
    {
        m_component = this;
    }

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void setupExchange()
    {
        // Only the type is reset, so the other fields of older rows stay in place until
        // overwritten; only GetItemID can read slots beyond numItems.
        for (int i = 0; i < 20; i++)
        {
            exchangedata[i].type = exchangeType.No_Type;
        }

        bool returnbool = false;


        String exchangeFileText;
        string exchangeTextName = "WBSD_Exchange";

        // A GetAorB result of 1 selects the _B resource; any other value keeps the default one.
        if (PlayerProgress.GetAorB() == 1)
        {
            exchangeTextName = "WBSD_Exchange_B";
        }

        exchangeFileText = Data.instance.GetText(exchangeTextName);


        TextUtils.LineFilter filter = new TextUtils.LineFilter();
        // Lines are filtered with "#" as the starts-with requirement; word 0 of each returned line
        // is never read below.
        filter.m_StartsWith.m_Require = new string[] { "#" };

        string[] lines = TextUtils.Lines(exchangeFileText, filter);

        numCoinItems = 0;
        numTokenItems = 0;
        numSpecialItems = 0;
        // This local count shadows the field, which is assigned only after the loop, so the new
        // row count becomes visible once parsing ends.
        int numItems = 0;
        foreach (string l in lines)
        {
            // RemoveEmptyEntries collapses adjacent tabs, so an empty column shifts the later
            // columns left; each line needs at least nine non-empty fields or words[8] throws.
            string[] words = l.Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
            exchangeType e = exchangeType.No_Type;
            switch (words[1])
            {
                case "Buy_Coins":
                    {
                        e = exchangeType.Buy_Coins;
                        numCoinItems++;
                        break;
                    }
                case "Buy_Tokens":
                    {
                        e = exchangeType.Buy_Tokens;
                        numTokenItems++;
                        break;
                    }
                case "Buy_Special":
                    {
                        e = exchangeType.Buy_Special;
                        numSpecialItems++;
                        break;
                    }


                // An unknown type name keeps No_Type; the row is still stored and counted in
                // numItems, but no per-type lookup will ever find it.
                default:
                    break;
            }

            exchangedata[numItems].type = e;
            exchangedata[numItems].pricetier = words[2];
            exchangedata[numItems].currency = words[3];
            exchangedata[numItems].itemID = words[4];
            // TryParse writes 0 on failure, so a malformed amount becomes 0 instead of stopping
            // the load.
            returnbool = int.TryParse(words[5], out exchangedata[numItems].baseamount);
            returnbool = int.TryParse(words[6], out exchangedata[numItems].extrafree);
            exchangedata[numItems].name = words[7];
            exchangedata[numItems].name2 = words[8];
            numItems++;
        }
        this.numItems = numItems;
    }

    /// <summary>
    /// Returns from the first row whose itemID matches: name for 0, name2 for any other value; an
    /// unknown ID gives an empty string.
    /// </summary>
    public string getNameStringFromProductID(string ID, int name1or2)
    {
        for( int i = 0; i < numItems; i++)
        {
            if( exchangedata[i].itemID == ID)
            {
                if( name1or2 == 0)
                {
                    return exchangedata[i].name;
                }
                else
                {
                    return exchangedata[i].name2;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// False only when the ID belongs to a Buy_Special row; IDs of other types and unknown IDs both
    /// yield true.
    /// </summary>
    public bool getConsumableFromProductID(string ID)
    {
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].itemID == ID && exchangedata[i].type == exchangeType.Buy_Special)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// num is a zero-based position among Buy_Special rows in file order. name1or2 must be 0 or 1:
    /// any other value matches neither branch, the counter moves past num, and the result is empty.
    /// </summary>
    public string GetItemNameForSpecialNumber(int num, int name1or2)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Special)
            {
                if( numFoundCoinItem == num && name1or2 == 0)
                {
                    return exchangedata[i].name;
                }
                else if(numFoundCoinItem == num && name1or2 == 1)
                {
                    return exchangedata[i].name2;
                }
                numFoundCoinItem++;
            }
        }
        return String.Empty;
    }

    /// <summary>
    /// Same scan over Buy_Coins rows. With rows Coins, Tokens, Coins, num 1 skips the token row and
    /// picks the third row.
    /// </summary>
    public string GetItemNameForCoinNumber(int num, int name1or2)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Coins)
            {
                if (numFoundCoinItem == num && name1or2 == 0)
                {
                    return exchangedata[i].name;
                }
                else if (numFoundCoinItem == num && name1or2 == 1)
                {
                    return exchangedata[i].name2;
                }
                numFoundCoinItem++;
            }
        }
        return String.Empty;
    }

    /// <summary>
    /// Same scan over Buy_Tokens rows, with the same rules for num and name1or2.
    /// </summary>
    public string GetItemNameForTokenNumber(int num, int name1or2)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Tokens)
            {
                if (numFoundCoinItem == num && name1or2 == 0)
                {
                    return exchangedata[i].name;
                }
                else if (numFoundCoinItem == num && name1or2 == 1)
                {
                    return exchangedata[i].name2;
                }
                numFoundCoinItem++;
            }
        }
        return String.Empty;
    }

    public int HowManyCoinsItems()
    {
        return numCoinItems;
    }
    /// <summary>
    /// Returns an empty string when num is at or past the number of coin rows.
    /// </summary>
    public string GetItemIDForCoinsPackNumber(int num)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Coins)
            {
                if (numFoundCoinItem == num)
                {
                    return exchangedata[i].itemID;
                }
                numFoundCoinItem++;
            }
        }
        return String.Empty;
    }

    /// <summary>
    /// An out-of-range num yields the default "TIER1" instead of an empty string.
    /// </summary>
    public string GetPriceTierForCoinsPackNumber(int num)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Coins)
            {
                if (numFoundCoinItem == num)
                {
                    return exchangedata[i].pricetier;
                }
                numFoundCoinItem++;
            }
        }
        return "TIER1";
    }

    /// <summary>
    /// This scan does not stop at the match, but only the matching row writes pricetier. The first
    /// four characters are dropped and the rest is parsed: "TIER5" gives 5, and a missing pack
    /// gives 1. A tier string shorter than four characters, or one with a non-numeric tail, makes
    /// Substring or int.Parse throw.
    /// </summary>
    public int GetIntegerPriceTierForCoinsPackNumber(int num)
    {
        string pricetier = "TIER1";
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Coins)
            {
                if (numFoundCoinItem == num)
                {
                    pricetier = exchangedata[i].pricetier;
                }
                numFoundCoinItem++;
            }
        }
        pricetier = pricetier.Substring(4, pricetier.Length - 4);
        return int.Parse(pricetier);
    }


    public int GetBaseAmountForCoinsPackNumber(int num)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Coins)
            {
                if (numFoundCoinItem == num)
                {
                    return exchangedata[i].baseamount;
                }
                numFoundCoinItem++;
            }
        }
        return 0;
    }

    public int GetExtraFreeForCoinsPackNumber(int num)
    {
        int numFoundCoinItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Coins)
            {
                if (numFoundCoinItem == num)
                {
                    return exchangedata[i].extrafree;
                }
                numFoundCoinItem++;
            }
        }
        return 0;
    }


    /// <summary>
    /// Adds base and extrafree, then adds a bonus when the pack is above tier 1 and coins are on
    /// sale or on special offer. Integer division truncates: base 100 and extra 20 give 120; at 33
    /// percent the bonus is 3960/100 = 39, for a total of 159. Calls go through comp, so Awake must
    /// have run.
    /// </summary>
    public int GetCoinsForItemNumber( int num)
    {
        int numCoins = 0;
        int bonusCoins = 0;
        numCoins = comp.GetBaseAmountForCoinsPackNumber(num);
        numCoins += comp.GetExtraFreeForCoinsPackNumber(num);


        int tier = comp.GetIntegerPriceTierForCoinsPackNumber(num);

        if( tier != 1)
        {
            if (AreCoinsOnSale() || AreCoinsOnSpecialOffer())
            {
                bonusCoins = (numCoins * GetCoinsBonusPercentage()) / 100;
                numCoins += bonusCoins;
            }
        }





        return numCoins;
    }

    /// <summary>
    /// Token counterpart of GetCoinsForItemNumber, using the token sale, offer and percentage
    /// values with the same truncating arithmetic and tier 1 exclusion.
    /// </summary>
    public int GetTokensForItemNumber(int num)
    {
        int numCoins = 0;
        int bonusCoins = 0;
        numCoins = comp.GetBaseAmountForTokensPackNumber(num);
        numCoins += comp.GetExtraFreeForTokensPackNumber(num);


        int tier = comp.GetIntegerPriceTierForTokensPackNumber(num);

        if (tier != 1)
        {
            if (AreTokensOnSale() || AreTokensOnSpecialOffer())
            {
                bonusCoins = (numCoins * GetTokensBonusPercentage()) / 100;
                numCoins += bonusCoins;
            }
        }





        return numCoins;
    }

    public int HowManyTokensItems()
    {
        return numTokenItems;
    }

    public int HowManyItems()
    {
        return numItems;
    }

    /// <summary>
    /// Indexes all rows directly, whatever their type; num must be below 20, and an index past
    /// numItems returns whatever that slot last held.
    /// </summary>
    public string GetItemID(int num)
    {
        return exchangedata[num].itemID;
    }

    public string GetItemIDForTokensPackNumber(int num)
    {
        int numFoundTokenItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Tokens)
            {
                if (numFoundTokenItem == num)
                {
                    return exchangedata[i].itemID;
                }
                numFoundTokenItem++;
            }
        }
        return String.Empty;
    }

    public string GetPriceTierForTokensPackNumber(int num)
    {
        int numFoundTokenItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Tokens)
            {
                if (numFoundTokenItem == num)
                {
                    return exchangedata[i].pricetier;
                }
                numFoundTokenItem++;
            }
        }
        return "TIER1";
    }

    /// <summary>
    /// Same tier parsing as the coin version, applied to Buy_Tokens rows, with the same default of
    /// 1 and the same exceptions.
    /// </summary>
    public int GetIntegerPriceTierForTokensPackNumber(int num)
    {
        string pricetier = "TIER1";
        int numFoundTokenItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Tokens)
            {
                if (numFoundTokenItem == num)
                {
                    pricetier = exchangedata[i].pricetier;
                }
                numFoundTokenItem++;
            }
        }
        pricetier = pricetier.Substring(4, pricetier.Length - 4);
        return int.Parse(pricetier);
    }

    public int GetBaseAmountForTokensPackNumber(int num)
    {
        int numFoundTokenItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Tokens)
            {
                if (numFoundTokenItem == num)
                {
                    return exchangedata[i].baseamount;
                }
                numFoundTokenItem++;
            }
        }
        return 0;
    }

    public int GetExtraFreeForTokensPackNumber(int num)
    {
        int numFoundItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Tokens)
            {
                if (numFoundItem == num)
                {
                    return exchangedata[i].extrafree;
                }
                numFoundItem++;
            }
        }
        return 0;
    }
    public int HowManySpecialItems()
    {
        return numSpecialItems;
    }

    /// <summary>
    /// Returns an empty string when num is at or past the number of special rows.
    /// </summary>
    public string GetItemIDForSpecialNumber(int num)
    {
        int numFoundSpecialItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Special)
            {
                if (numFoundSpecialItem == num)
                {
                    return exchangedata[i].itemID;
                }
                numFoundSpecialItem++;
            }
        }
        return String.Empty;
    }
    public string GetPriceTierForSpecialsPackNumber(int num)
    {
        int numFoundSpecialItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Special)
            {
                if (numFoundSpecialItem == num)
                {
                    return exchangedata[i].pricetier;
                }
                numFoundSpecialItem++;
            }
        }
        return "TIER1";
    }

    /// <summary>
    /// Same tier parsing applied to Buy_Special rows.
    /// </summary>
    public int GetIntegerPriceTierForSpecialsPackNumber(int num)
    {
        string pricetier = "TIER1";
        int numFoundSpecialItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Special)
            {
                if (numFoundSpecialItem == num)
                {
                    pricetier = exchangedata[i].pricetier;
                }
                numFoundSpecialItem++;
            }
        }
        pricetier = pricetier.Substring(4, pricetier.Length - 4);
        return int.Parse(pricetier);
    }

    /// <summary>
    /// Returns 0 when num is past the last special row.
    /// </summary>
    public int GetBaseAmountForSpecialNumber(int num)
    {
        int numFoundSpecialItem = 0;
        for (int i = 0; i < numItems; i++)
        {
            if (exchangedata[i].type == exchangeType.Buy_Special)
            {
                if (numFoundSpecialItem == num)
                {
                    return exchangedata[i].baseamount;
                }
                numFoundSpecialItem++;
            }
        }
        return 0;
    }

    /// <summary>
    /// Compares ID against the first HowManyItems entries of Example.comp.allProducts, so that list
    /// needs at least that many entries. A miss returns 0, the same result as a match at position
    /// 0.
    /// </summary>
    public int getProductNumInList(string ID)
    {
        for (int i = 0; i < HowManyItems(); i++)
        {
            if (ID == Example.comp.allProducts[i].id)
            {
                return i;
            }
        }
        return 0;
    }
    public bool AreCoinsOnSale()
    {
        return PlayerProgress.CoinsOnSale;
    }
    /// <summary>
    /// The stored percentage applies only while coins are on sale or on special offer; otherwise
    /// the result is 0.
    /// </summary>
    public int GetCoinsBonusPercentage()
    {
        if (AreCoinsOnSale() || AreCoinsOnSpecialOffer())
        {
            return PlayerProgress.CoinsExtraPercentage;
        }
        return 0;
    }
    public bool AreTokensOnSale()
    {
        return PlayerProgress.TokensOnSale;
    }
    /// <summary>
    /// Token counterpart: the percentage applies only while tokens are on sale or on special offer.
    /// </summary>
    public int GetTokensBonusPercentage()
    {
        if (AreTokensOnSale() || AreTokensOnSpecialOffer())
        {
            return PlayerProgress.TokensExtraPercentage;
        }
        return 0;
    }

    /// <summary>
    /// Only an offer flag of exactly 1 counts as active; any other value reads as no offer.
    /// </summary>
    public bool AreCoinsOnSpecialOffer()
    {
        return PlayerProgress.CoinsOnSpecialOffer == 1;
    }
    public bool AreTokensOnSpecialOffer()
    {
        return PlayerProgress.TokensOnSpecialOffer == 1;
    }
}
