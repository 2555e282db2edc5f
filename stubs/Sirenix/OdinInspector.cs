// Stand-in for Sirenix Odin Inspector (Sirenix.OdinInspector): the inspector-layout attributes and enums the
// game's scripts put on their fields and methods. They only shape the editor's inspector, so they carry no behaviour.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Message box kinds.</summary>
    public enum InfoMessageType { Info, Warning, Error }

    /// <summary>Title text alignments.</summary>
    public enum TitleAlignments { Left }

    /// <summary>Button heights.</summary>
    public enum ButtonSizes { Medium, Large }

    /// <summary>Inline editor drawing modes.</summary>
    public enum InlineEditorModes { LargePreview }

    /// <summary>Groups members in a box.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, int order = 0) { }
    }

    /// <summary>Groups members in a foldout.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public FoldoutGroupAttribute(string groupName, int order = 0) { }
        public FoldoutGroupAttribute(string groupName, bool expanded, int order = 0) { }
    }

    /// <summary>Groups members vertically.</summary>
    public class VerticalGroupAttribute : Attribute
    {
        public float PaddingTop;
        public float PaddingBottom;
        public VerticalGroupAttribute(string groupId, int order = 0) { }
    }

    /// <summary>Groups members side by side.</summary>
    public class HorizontalGroupAttribute : Attribute
    {
        public float PaddingRight;
        public HorizontalGroupAttribute(string group, float width = 0, int marginLeft = 0, int marginRight = 0, int order = 0) { }
    }

    /// <summary>Groups buttons in rows that fit the inspector's width.</summary>
    public class ResponsiveButtonGroupAttribute : Attribute
    {
        public ResponsiveButtonGroupAttribute(string group) { }
    }

    /// <summary>Draws a method as a button.</summary>
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(ButtonSizes size) { }
        public ButtonAttribute(string name, ButtonSizes buttonSize) { }
    }

    /// <summary>Draws a button beside the field that calls the named method.</summary>
    public class InlineButtonAttribute : Attribute
    {
        public InlineButtonAttribute(string action) { }
    }

    /// <summary>Replaces the member's label.</summary>
    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    /// <summary>Sets the label's width.</summary>
    public class LabelWidthAttribute : Attribute
    {
        public LabelWidthAttribute(float width) { }
    }

    /// <summary>Draws a title above the member.</summary>
    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string title, string subtitle = null, TitleAlignments titleAlignment = TitleAlignments.Left, bool horizontalLine = true, bool bold = true) { }
    }

    /// <summary>Draws a message box above the member, optionally only while a member is true.</summary>
    public class InfoBoxAttribute : Attribute
    {
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIfMemberName = null) { }
    }

    /// <summary>Shows the member only while the named member is true.</summary>
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string memberName, bool animate = true) { }
    }

    /// <summary>Hides the member while the named member is true.</summary>
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string memberName, bool animate = true) { }
    }

    /// <summary>Enables the member only while the named member is true.</summary>
    public class EnableIfAttribute : Attribute
    {
        public EnableIfAttribute(string memberName) { }
    }

    /// <summary>Disables the member while the named member is true.</summary>
    public class DisableIfAttribute : Attribute
    {
        public DisableIfAttribute(string memberName) { }
    }

    /// <summary>Disables the member outside play mode.</summary>
    public class DisableInEditorModeAttribute : Attribute { }

    /// <summary>Draws the member read-only.</summary>
    public class ReadOnlyAttribute : Attribute { }

    /// <summary>Draws the member's value as text.</summary>
    public class DisplayAsStringAttribute : Attribute { }

    /// <summary>Hides the script field at the top of the inspector.</summary>
    public class HideMonoScriptAttribute : Attribute { }

    /// <summary>Calls the method while the inspector draws.</summary>
    public class OnInspectorGUIAttribute : Attribute { }

    /// <summary>Indents the member.</summary>
    public class IndentAttribute : Attribute
    {
        public IndentAttribute(int indentLevel) { }
    }

    /// <summary>Draws a string in a text area.</summary>
    public class MultiLinePropertyAttribute : Attribute
    {
        public MultiLinePropertyAttribute(int lines) { }
    }

    /// <summary>Tints the member's drawing.</summary>
    public class GUIColorAttribute : Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a = 1f) { }
    }

    /// <summary>Calls the named method when the value changes in the inspector.</summary>
    public class OnValueChangedAttribute : Attribute
    {
        public OnValueChangedAttribute(string methodName, bool includeChildren = false) { }
    }

    /// <summary>Checks the value with the named method and shows the message when it fails.</summary>
    public class ValidateInputAttribute : Attribute
    {
        public ValidateInputAttribute(string condition, string defaultMessage, InfoMessageType messageType) { }
    }

    /// <summary>Draws the value through the named method.</summary>
    public class CustomValueDrawerAttribute : Attribute
    {
        public CustomValueDrawerAttribute(string methodName) { }
    }

    /// <summary>Draws a referenced object's editor inline.</summary>
    public class InlineEditorAttribute : Attribute
    {
        public InlineEditorAttribute(InlineEditorModes inlineEditorMode) { }
    }

    /// <summary>How a list is drawn.</summary>
    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool Expanded;
        public bool ShowIndexLabels;
        public bool DraggableItems;
        public bool ShowPaging;
        public int NumberOfItemsPerPage;
        public string ListElementLabelName;
    }

    /// <summary>Draws a list as a table.</summary>
    public class TableListAttribute : Attribute
    {
        public bool ShowIndexLabels;
        public bool DrawScrollView;
    }

    /// <summary>A table column's width.</summary>
    public class TableColumnWidthAttribute : Attribute
    {
        public bool Resizable;
        public TableColumnWidthAttribute(int width, bool resizable = true) { }
    }
}
