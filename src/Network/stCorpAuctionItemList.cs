/*
 * Holds a batch of corps auction items with a bonus value and a byte end marker. TYPE defines the
 * marker as 0 for not end and 1 for end.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Network
{
    public class stCorpAuctionItemList
    {
        public enum TYPE
        {
	        NOT_END                                     = 0,
	        END                                         = 1,
        };

        public byte ucEnd;
        public int nBonus;   
        public List<stCorpAuctionItem> lstItem = new List<stCorpAuctionItem>();  
    }
}
