// Stand-in for the platform's condition: com.quavanex.PPRNBbase.query.PPRCriteriaCondition (attribute, operator, operand text).
namespace com.quavanex.PPRNBbase.query
{
    public class PPRCriteriaCondition
    {
        private string _attributeName, _operator, _operand;
        public PPRCriteriaCondition(string iAttributeName, string iOperator, string iOperand) { _attributeName = iAttributeName; _operator = iOperator; _operand = iOperand; }
        public virtual string getAttributeName() { return _attributeName; }
        public virtual void setAttributeName(string iAttributeName) { _attributeName = iAttributeName; }
        public virtual string getOperator() { return _operator; }
        public virtual void setOperator(string iOperator) { _operator = iOperator; }
        public virtual string getOperand() { return _operand; }
        public virtual void setOperand(string iOperand) { _operand = iOperand; }
    }
}
