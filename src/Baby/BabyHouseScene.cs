using ClientData;
using UnityGMClient;

namespace Baby
{
    /// <summary>
    /// The baby house: which model (t_baby_initial's row) a baby of a stage and sex wears.
    /// </summary>
    public static class BabyHouseScene
    {
        /// <summary>
        /// The model of a baby at this stage (the row's phase) and of this sex; 0 when the table
        /// has none.
        /// </summary>
        public static uint GetModelID(BabyInfo.Stage stage, Sex_Type sex)
        {
            foreach (Item_t_baby_initial row in Config_t_baby_initial.Singleton.Array)
            {
                if (row.f_Phase == (uint)stage && row.f_BabySex == (uint)sex)
                {
                    return row.f_BabyID;
                }
            }
            return 0;
        }
    }
}
