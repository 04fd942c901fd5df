/*
 * Shows bool properties as the Russian words "Да" and "Нет" instead of True and False, and parses
 * those words back; any other input or target type goes to the standard BooleanConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Comp
{
	//Преобразование стандартного логического типа "да-нет" в обычных условиях в Свойства
	public class ClassConvertBool : BooleanConverter
	{	
		private readonly string trueString = "Да";
		private readonly string falseString = "Нет";   

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)        
		{                
			if (value != null && value is string)            
			{                    
				// Matching is exact and case-sensitive, so "да" or "True" reach the base
				// converter.
				if ((string)value == trueString)                    
					return true;

				if ((string)value == falseString)                   
					 return false;            
			}            
			return base.ConvertFrom(context,culture, value);        
		}   

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)        
		{
			// Only a bool converted to a string uses the Russian words.
			if (destinationType == typeof (string)&& value != null && value is bool)            
			{                
				if ((bool)value==true)                    
					return trueString;                
				
				if ((bool) value==false)                    
					return falseString;            
			}
			return base.ConvertTo(context,culture, value, destinationType); 
		}
	}
}
