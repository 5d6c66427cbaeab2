/*
 * Keeps a set of identifiers for one item, with at most one string for each identifier kind,
 * looked up by kind through an indexer. AmazonOffer.Id fills one in from an offer's identifier
 * fields, and the one-argument constructor seeds it with just an Asin.
 */
using System;
using System.Collections.Generic;

namespace AmazonCheck
{
    public enum AmazonIdType
    {
        Asin,
        OfferListingId,
        CartItemId,
        SellerId,
        MerchantId,
        ExchangeId
    }

    public class AmazonId
    {
        private Dictionary<AmazonIdType, string> _IdList = new Dictionary<AmazonIdType, string>();
        /// <summary>
        /// A kind that was never set reads as null. Setting a kind adds it or overwrites the
        /// earlier value, so repeated sets keep a single entry for that kind.
        /// </summary>
        public string this[AmazonIdType type]
        {
            get
            {
                if(_IdList.ContainsKey(type))return _IdList[type];
                return null;
            }
            set 
            {
                if (_IdList.ContainsKey(type))
                {
                    _IdList[type] = value;
                }
                else
                {
                    _IdList.Add(type, value);
                }
            }
        }

        public AmazonId()
        {
        }

        public AmazonId(String asin)
        {
            this[AmazonIdType.Asin] = asin;
        }
    }
}
