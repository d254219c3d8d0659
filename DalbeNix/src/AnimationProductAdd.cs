/*
 * One-shot animation: Begin adds Add to the product's Count and at once sets State to Stopping, so
 * Update has nothing to do. StartTime defaults to 0.
 */
#region Using Declarations
using SymeMex;
#endregion

namespace DalbeNix
{
	public class AnimationProductAdd : SymeMex.Animation
	{
		public AnimationProductAdd(ProductEntry product, int add, float first)
		{
			Product = product;
			Add = add;
			StartTime = first;
		}

		public AnimationProductAdd(ProductEntry product, int add) : this(product, add, 0) { }

		private ProductEntry Product;
		private int Add;

		public float StartTime { get; set; }
		public AnimationState State { get; set; }

		public void Begin(float Current)
		{
			Product.Count += Add;
			State = AnimationState.Stopping;
		}

		public void Update(float Current)
		{
		}
	}
}
