/*
 * Holds one card's serializable data and the derived flags that classify it. Identity for == and
 * != is the Id alone, so WithId assigns identity in place, and Clone makes a separate Card object
 * that still compares equal to its source.
 */
using System;
using CCGCommonEntities.Artefacts;
using CCGCommonEntities.Magic;
using System.Collections.Generic;
using CCGCommonEntities.Weathers;

namespace CCGCommonEntities
{
    [Serializable]
    public class Card
    {
        public int Id;
        public Weather Weather;
        public string Face;
        public string Name;
        public string Desc;
        public int Cost;
        public int Generation;
        public int Live;
        public int Attack;
        public AttackType AttackType;
        public CardRarity Rarity;
        public List<Buf> Bufs;

        public CardType CardType;
        /// <summary>
        /// Checked against the Weather field, not against CardType.
        /// </summary>
        public bool IsWeather => Weather != Weather.None;
        public bool IsMagic => CardType == CardType.Magic;
        public bool IsArtefact => CardType == CardType.Artifact;
        public bool IsStatue => CardType == CardType.Statue;
        public bool IsTree => CardType == CardType.Tree;
        /// <summary>
        /// True for the Weather, Magic and Artifact card types; Statue and Tree are not included,
        /// so they count as minions here.
        /// </summary>
        public bool IsNoneMinion => CardType == CardType.Weather || CardType == CardType.Magic || CardType == CardType.Artifact;
        public Magic.Magic Magic;
        public Artefact Artefact;

        public CastTargetType TargetType;

        /// <summary>
        /// Sets Id on this instance and returns the same object, allowing chaining after
        /// construction.
        /// </summary>
        public Card WithId(int id)
        {
            Id = id;
            return this;
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal; otherwise only Id is compared, so distinct
        /// instances with the same Id are equal.
        /// </summary>
        public static bool operator == (Card c1, Card c2)
        {
            if (ReferenceEquals(c1, null))
                return ReferenceEquals(c2, null);
            if (ReferenceEquals(c2, null))
                return ReferenceEquals(c1, null);
            return c1.Id == c2.Id; 
        }

        public static bool operator != (Card c1, Card c2)
        {
            if (ReferenceEquals(c1, null))
                return !ReferenceEquals(c2, null);
            if (ReferenceEquals(c2, null))
                return !ReferenceEquals(c1, null);
            return c1.Id != c2.Id;
        }

        /// <summary>
        /// Copies fields one by one. Bufs is a list reference, so the clone and its source share
        /// the same list, and adding a buff to one shows on both.
        /// </summary>
        public Card Clone()
        {
            return new Card
            {
                Id = Id,
                Weather = Weather,
                Face = Face,
                Name = Name,
                Desc = Desc,
                Cost = Cost,
                Generation = Generation,
                Live = Live,
                Attack = Attack,
                AttackType = AttackType,
                Rarity = Rarity,
                CardType = CardType,
                Bufs = Bufs,
                TargetType = TargetType,
                Magic = Magic,
                Artefact = Artefact,
            };
        }
    }
}
