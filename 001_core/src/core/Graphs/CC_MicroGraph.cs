using System.ComponentModel;
using System.Windows.Forms;
using ZedGraph;
using CoreGraphs;
namespace Core.Graphs {
   /// <summary>
   /// A MicroGraph is a descendant of GraphArea.
   /// </summary>
   public class CC_MicroGraph : CC_GraphArea {
      #region Public
      
      #region Constructors

      /// <summary>
      /// Default constructor
      /// </summary>
      public CC_MicroGraph() : base() {
         // Chains to the base constructor, then creates the container that Dispose later releases.
         InitializeComponent();
      }
      /// <summary>
      /// Alternative constructor allowing specification of a specific container.
      /// </summary>
      /// <param name="container">Container to add the graph to</param>
      public CC_MicroGraph(IContainer container) {
         ///
         /// Required for Windows.Forms componenent designer support
         ///
         container.Add(this);
         // The container is added to first, so disposing that container also disposes this graph.
         InitializeComponent();
      }
      #endregion

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing) {
         // Owned components are released only on an explicit Dispose, not from the finalizer path.
         if(disposing && components != null) {
            components.Dispose();
         }
         // The base graph area is disposed even when components is null.
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         components = new System.ComponentModel.Container();
      }

      #endregion

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private IContainer components;
      #endregion Public
   }
}
