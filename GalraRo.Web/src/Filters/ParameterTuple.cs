namespace GalraRo.Web.Filters
{
    /// <summary>
    /// Nome, tipo e valor postado de um parâmetro de action (usado por NumberParameterFilter).
    /// </summary>
    public class ParameterTuple<TName, TType, TValue>
    {
        public ParameterTuple(TName name, TType parameterType, TValue value)
        {
            Name = name;
            ParameterType = parameterType;
            Value = value;
        }

        public TName Name { get; }

        public TType ParameterType { get; }

        public TValue Value { get; }
    }
}
