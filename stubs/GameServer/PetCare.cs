// Stand-in of the game server: raising a role's pets, paid from the role's money.
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Session
    {
        static partial void AddPetCare()
        {
            AddPet(GameMsgType.MSG_C2S_RequestTrainingSkill, (s, r, q) => s.OnTrainingSkill(r, q.GetUInt(), q.GetUShort()));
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
