namespace talveRia
{
    /// <summary>
    /// The section to look for a frequest property.
    /// </summary>
    public enum Section
    {
        /// <summary>
        /// The header section of dxf. 
        /// </summary>
        Header,
        /// <summary>
        /// The tables section of dxf.
        /// </summary>
        Tables,
        /// <summary>
        /// The blocks section of dxf.
        /// </summary>
        Blocks,
        /// <summary>
        /// The entities section of dxf.
        /// </summary>
        Entities,
        /// <summary>
        /// The objects section of dxf.
        /// </summary>
        Objects,
        /// <summary>
        /// Spesifies that the section is unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// The end of file section of dxf.
        /// </summary>
        EndOfFile
    }
}
