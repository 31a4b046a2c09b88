/*
 * Holds an action's name and icon exactly as given; ToString shows only the name.
 */
using System;

namespace com.quavanex.catjdialog.action {

	/**
	 * CATActionDesc
	 *
	 * @version 1.0
	 */
	public class CATActionDesc {

		private string _name;
		private string _icon;
		
		public CATActionDesc(String iName, String iIcon) {
			_name = iName;
			_icon = iIcon;
		}

		public override String ToString() {
			return "CATActionDesc name:" + _name;
		}

		public virtual string getName() {return _name;}
		public virtual string getIcon() {return _icon;}
	}

}
