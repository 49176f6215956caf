// Stand-in of the game server: raising a role's pets, paid from the role's money.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Session
    {
        static partial void AddPetCare()
        {
            AddPet(GameMsgType.MSG_C2S_RequestTrainingSkill, (s, r, q) => s.OnTrainingSkill(r, q.GetUInt(), q.GetUShort()));
            AddPet(GameMsgType.MSG_C2S_RequestFeeding, (s, r, q) => s.OnFeeding(r, q.GetUInt(), q.GetUInt(), q.GetInt()));
            AddPet(GameMsgType.MSG_C2S_RequestImproveQualityCondition, (s, r, q) => s.OnImproveCondition(r, q.GetUInt()));
            AddPet(GameMsgType.MSG_C2S_RequestImproveQuality, (s, r, q) => s.OnImproveQuality(r, q.GetUInt()));
        }

        /// <summary>
        /// Improving a pet's quality takes as many quality stones as its quality and 20 gold a quality; a pet at
        /// the top quality of its potential (res/Data/PetPotential.txt) or of the quality table costs nothing: it
        /// can't be improved.
        /// </summary>
        public const uint QualityStone = 42001;

        private static bool TopQuality(RolePet pet)
        {
            byte top = 0;
            foreach (string[] row in Tables.Rows("PetPotential.txt"))
            {
                if (byte.Parse(row[0]) == pet.Potential)
                {
                    top = byte.Parse(row[1]);
                }
            }
            return pet.Quality >= top || !PetRules.HasQuality((byte)(pet.Quality + 1));
        }

        private void PutImproveCost(NetWriteBuffer w, RolePet pet)
        {
            bool top = pet == null || TopQuality(pet);
            w.PutUInt(top ? 0 : QualityStone);
            w.PutUShort((ushort)(top ? 0 : pet.Quality));
            w.PutByte((byte)(top ? 0 : (byte)Money_Type.GoldCoin));
            w.PutUInt(top ? 0 : 20u * pet.Quality);
        }

        private void OnImproveCondition(Role role, uint petID)
        {
            RolePet pet = role.FindPet(petID);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestImproveQualityConditionRes, w =>
            {
                w.PutUInt(petID);
                PutImproveCost(w, pet);
            }));
        }

        /// <summary>
        /// A pet at its top level rises a quality (its top level with it), paid in stones and gold (errors: 1 no
        /// such pet, 2 not at its top level, 3 top quality, 4 too few stones, 5 too little gold).
        /// </summary>
        private void OnImproveQuality(Role role, uint petID)
        {
            RolePet pet = role.FindPet(petID);
            byte error = (byte)(pet == null ? 1 : pet.Level < pet.MaxLevel ? 2 : TopQuality(pet) ? 3
                : m_World.CountBagItem(role, QualityStone) < pet.Quality ? 4 : 0);
            if (error == 0)
            {
                if (!ChangeMoney(Money_Type.GoldCoin, -20 * pet.Quality))
                {
                    error = 5;
                }
                else
                {
                    SendItems(m_World.TakeBagItem(role, QualityStone, pet.Quality));
                    pet.Quality++;
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestImproveQualityRes, w =>
            {
                w.PutByte(error);
                w.PutUInt(petID);
                (pet ?? new RolePet { Name = string.Empty, Nickname = string.Empty }).Encode(w);
                PutImproveCost(w, pet);
            }));
        }

        /// <summary>
        /// A food of res/Data/PetFeedItem.txt (kind 1 experience, 2 endurance) and what one gives, its gene's values
        /// in ItemData.txt (param1; param2 to a pet of the attribute its text names).
        /// </summary>
        private static readonly Dictionary<uint, string[]> s_Foods = Foods();

        private static Dictionary<uint, string[]> Foods()
        {
            Dictionary<uint, string> kinds = new Dictionary<uint, string>();
            foreach (string[] row in Tables.Rows("PetFeedItem.txt"))
            {
                kinds[uint.Parse(row[0])] = row[1];
            }
            Dictionary<uint, string[]> foods = new Dictionary<uint, string[]>();
            foreach (string[] row in Tables.Rows("ItemData.txt"))
            {
                string kind;
                if (kinds.TryGetValue(uint.Parse(row[0]), out kind) && row.Length > 13)
                {
                    string[] gene = row[13].Split('|')[0].Split(':');
                    foods[uint.Parse(row[0])] = new string[] { kind, gene.Length > 1 ? gene[1] : "0", gene.Length > 2 ? gene[2] : "0", gene.Length > 3 ? gene[3] : string.Empty };
                }
            }
            return foods;
        }

        /// <summary>
        /// Count of a food from the bag: experience raises the pet's level up to its quality's top, endurance up
        /// to its top (errors: 1 no such pet, 2 not food, 3 too few in the bag, 4 at the top already).
        /// </summary>
        private void OnFeeding(Role role, uint petID, uint itemID, int count)
        {
            RolePet pet = role.FindPet(petID);
            string[] food;
            s_Foods.TryGetValue(itemID, out food);
            bool exp = food != null && food[0] == "1";
            byte error = (byte)(pet == null ? 1 : food == null || count <= 0 ? 2 : m_World.CountBagItem(role, itemID) < count ? 3
                : exp ? (pet.Level >= pet.MaxLevel ? 4 : 0) : (pet.Endurance >= PetRules.MaxEndurance ? 4 : 0));
            if (error == 0)
            {
                SendItems(m_World.TakeBagItem(role, itemID, count));
                int each = int.Parse(food[pet.Attribute.ToString() == food[3] ? 2 : 1]);
                if (exp)
                {
                    pet.Exp += (uint)(each * count);
                    while (pet.Level < pet.MaxLevel && pet.Exp >= PetRules.LevelExp(pet.Level))
                    {
                        pet.Exp -= PetRules.LevelExp(pet.Level);
                        pet.Level++;
                    }
                    if (pet.Level >= pet.MaxLevel)
                    {
                        pet.Exp = 0;
                    }
                }
                else
                {
                    pet.Endurance = (ushort)Math.Min(PetRules.MaxEndurance, pet.Endurance + int.Parse(food[1]) * count);
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestFeedingRes, w =>
            {
                w.PutByte(error);
                w.PutUInt(petID);
                (pet ?? new RolePet { Name = string.Empty, Nickname = string.Empty }).Encode(w);
                w.PutInt(0);
                w.PutInt(0);
                w.PutPerfixString(string.Empty);
            }));
        }

        /// <summary>
        /// A learned skill rises a level for its price (errors: 1 money, 2 no such pet or skill, 3 not learned,
        /// 4 top level).
        /// </summary>
        private void OnTrainingSkill(Role role, uint petID, ushort skillID)
        {
            RolePet pet = role.FindPet(petID);
            RolePetSkill skill = pet == null ? null : pet.DanceSkills.Find(k => k.ID == skillID) ?? pet.FightSkills.Find(k => k.ID == skillID);
            byte error = (byte)(skill == null ? 2 : !skill.Active ? 3 : skill.Level >= PetRules.SkillMaxLevel ? 4
                : !ChangeMoney(Money_Type.GoldCoin, -(int)PetRules.SkillPrice(skill.Level)) ? 1 : 0);
            if (error == 0)
            {
                skill.Level++;
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_Pet_RequestTrainingSkillRes, w =>
            {
                w.PutByte(error);
                w.PutUInt(petID);
                w.PutUShort(skillID);
                RolePet.EncodeSkill(w, skill ?? new RolePetSkill { ID = skillID });
            }));
        }
    }
}
