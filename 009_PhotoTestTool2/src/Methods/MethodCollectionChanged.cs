namespace PhotoTestTool2.Methods
{
	/// <summary>
	/// Represents the method that handles a change of a method collection.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The data describing the change.</param>
	public delegate void MethodCollectionChanged(object sender, MethodCollectionChangedArgs e);
}
