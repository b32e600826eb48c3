/*
 * Holds a gravity vector as three separate components in m/s^2. The Description and Category
 * attributes give a property grid its labels and grouping, and GetGravityArray returns the vector
 * in x, y, z order.
 */
namespace BriveTor
{
	using System.ComponentModel;

	public class GravitySettings
	{
		private double xComponent;
		private double yComponent;
		private double zComponent;

		[Description("X Component of Gravity (m/s^2)"), Category("Gravity m/s^2")]
		public double X_Component
		{
			get { return this.xComponent; }
			set { this.xComponent = value; }
		}

		[Description("Y Component of Gravity (m/s^2)"), Category("Gravity m/s^2")]
		public double Y_Component
		{
			get { return this.yComponent; }
			set { this.yComponent = value; }
		}

		[Description("Z Component of Gravity (m/s^2)"), Category("Gravity m/s^2")]
		public double Z_Component
		{
			get { return this.zComponent; }
			set { this.zComponent = value; }
		}

		/// <summary>
		/// Builds a new three-element array on each call, so changing the returned array leaves
		/// these settings as they were.
		/// </summary>
		public double[] GetGravityArray()
		{
			double[] gravityArray = { this.xComponent, this.yComponent, this.zComponent };
			return gravityArray;
		}
	}
}
