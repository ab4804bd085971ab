/*
 * Serializable pair of positions and amount, both zero by default, with an empty constructor
 * beside the two-value one.
 */
using System;

[Serializable]
public class PrizeData
{
   #region Properties

   public int positions = 0;
   public int amount = 0;

   #endregion

   #region Constructors

   public PrizeData()
   {
      
   }
   
   public PrizeData(
      int positions,
      int amount
   )
   {
      this.positions = positions;
      this.amount = amount;
   }

   #endregion
}
