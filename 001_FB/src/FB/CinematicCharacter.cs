/*
 * Runs a cinematic slot: an Animator-bearing object that either creates a character model as its
 * child or adopts one from a shared pool. In both cases the model's own Animator is disabled, and
 * this object's Animator takes the model's avatar and culling mode, so the parent Animator plays
 * the cinematic clips on the child skeleton. The animator controller depends on the first two
 * characters of the model name. A ball can be hung on the model's "Ball_Point" child. The
 * isAssigned and isCreated flags mark a filled slot; CinematicScene and CinematicNameTag read
 * them.
 */
using UnityEngine;
using System;


namespace FB
{
    [RequireComponent(typeof(Animator))]
    public class CinematicCharacter : MonoBehaviour
    {
        public enum Team
        {
            Home,
            Away
        }

        public string modelName = string.Empty;
        public Team team;
        public Character.GamePosition position;

        [HideInInspector]
        public bool isBallAnimation = false;
        [HideInInspector]
        public GameObject currentModel = null;
        public GameObject ball;
        
        [HideInInspector]
        public bool isAssigned = false;
        [HideInInspector]
        public bool isCreated = false;

        [HideInInspector]
        public CinematicNameTag nameTag;

        public CinematicScene.Type cinematicType;
    
        /// <summary>
        /// Shows the attached name tag again when the slot becomes active and moves it straight to
        /// the slot's position, so it does not wait a frame at a stale spot.
        /// </summary>
        void OnEnable()
        {
            if (nameTag != null)
            {
                nameTag.gameObject.SetActive(true);
                nameTag.SetTransform(this.transform);
            }
        }

        /// <summary>
        /// Hides the name tag together with the slot, so a deactivated character shows no floating
        /// label.
        /// </summary>
        void OnDisable()
        {
            if (nameTag != null)
            {
                nameTag.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A null argument is ignored rather than clearing the tag, and passing the current tag
        /// again does nothing.
        /// </summary>
        public void SetNameTag(CinematicNameTag _nameTag)
        {
            if (_nameTag == nameTag || _nameTag == null)
                return;
            nameTag = _nameTag;
            nameTag.SetTransform(this.transform);
        }

        /// <summary>
        /// Returns false without changes for a null model or one whose name equals modelName.
        /// Otherwise it instantiates a copy, wires the Animator and returns true. A ball is created
        /// here whenever none exists, whatever isBallAnimation says.
        /// </summary>
        public virtual bool ReplaceModel(GameObject model)
        {
            if (model == null)
            {
                return false;
            }

            if (modelName != model.name)
            {
                if (ball == null)
                {
                    ball = GameObject.Instantiate(AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab")) as GameObject;
                }
                // The ball is moved onto this object before the old model is destroyed. If it
                // still sat under the old model's Ball_Point, DestroyImmediate would take it down
                // with the model's children.
                ball.transform.SetParent(this.gameObject.transform);

                DestroyModelMesh();

                currentModel = GameObject.Instantiate(model) as GameObject;
                // The clone's own Animator is switched off so it does not drive the skeleton
                // alongside this object's Animator, which gets the clone's avatar below.
                currentModel.GetComponent<Animator>().enabled = false;
                currentModel.transform.SetParent(this.gameObject.transform, false);

                // The body shape is the first two characters of the instance name. For example,
                // "MD..." gets the shared controller and any other prefix gets an override. Names
                // shorter than two characters make Substring throw.
                GetComponent<Animator>().runtimeAnimatorController = LoadCinematicController(currentModel.name.Substring(0, 2));
                GetComponent<Animator>().applyRootMotion = true;
                GetComponent<Animator>().cullingMode = currentModel.GetComponent<Animator>().cullingMode;
                GetComponent<Animator>().avatar = currentModel.GetComponent<Animator>().avatar;

                modelName = model.name;
                // Unity appends "(Clone)" to instantiated names. Stripping it makes currentModel's
                // name match the source asset's name.
                currentModel.name = currentModel.name.Replace("(Clone)", string.Empty);

                // If the model has no "Ball_Point" child, FindChild returns null and
                // SetParent(null) turns the ball into a scene root object.
                Transform ballPos = currentModel.transform.FindChild("Ball_Point");
                
                ball.transform.SetParent(ballPos, false);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Adopts an already-built model from the pool instead of instantiating one. The ball check
        /// reads model.cinematicCharacter, the previous owner, so it must run before the owner is
        /// reassigned to this slot at the end. A ball the previous owner animated is taken over: it
        /// is attached if this slot animates a ball and hidden otherwise. If the previous owner had
        /// no ball and this slot needs one, a new ball is made.
        /// </summary>
        public virtual void ReplaceModel(CinematicController.Model model)
        {
            model.modelObject.transform.SetParent(this.gameObject.transform, false);

            if (model.cinematicCharacter.isBallAnimation)
            {
                ball = model.cinematicCharacter.ball;
                if (isBallAnimation)
                {                    
                    ball.transform.SetParent(model.modelObject.transform.FindChild("Ball_Point"), false);
                }
                else
                {
                    
                    ball.gameObject.SetActive(false);
                }
            }
            else if (isBallAnimation)
            {
                ball = GameObject.Instantiate(AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab")) as GameObject;
                ball.transform.SetParent(model.modelObject.transform.FindChild("Ball_Point"), false);
            }

            currentModel = model.modelObject;

            GetComponent<Animator>().runtimeAnimatorController = LoadCinematicController(currentModel.name.Substring(0, 2));
            GetComponent<Animator>().applyRootMotion = true;
            GetComponent<Animator>().cullingMode = currentModel.GetComponent<Animator>().cullingMode;
            GetComponent<Animator>().avatar = currentModel.GetComponent<Animator>().avatar;

            // Reassigning the pool entry's owner makes later pool lookups in CinematicScene see
            // this slot's isAssigned flag, which is true from here on.
            model.cinematicCharacter = this;
            isAssigned = true;
            isCreated = true;
        }

        /// <summary>
        /// Builds a model from its name and returns the new instance, so callers can store it in a
        /// pool entry. The asset path uses the lowercased two-letter prefix as the folder and the
        /// full name as the file. For example, "MDabc" loads
        /// "assets/fbshare/res/charactermodels/md/MDabc.FBX".
        /// </summary>
        public virtual GameObject CreateModel(string _modelName)
        {
            modelName = _modelName;
            if (isBallAnimation)
            {
                // With ball animation on, each call makes a new ball.
                ball = GameObject.Instantiate(AssetBundleLoader.LoadPrefab("assets/fblobby/res2/prefabs/ball/ball.prefab")) as GameObject;
            }

            DestroyModelMesh();

            string modelPath = string.Format("assets/fbshare/res/charactermodels/{0}/{1}.FBX", modelName.Substring(0, 2).ToLower(), modelName);
            GameObject loadModel = AssetBundleLoader.LoadAsset<GameObject>(modelPath);

            currentModel = GameObject.Instantiate(loadModel) as GameObject;
            
            // The shadow is parented under the "Bip01" bone with its world position kept, so it
            // follows that bone. It is destroyed with the model by DestroyModelMesh.
            GameObject shadow = GameObject.Instantiate(AssetBundleLoader.LoadPrefab("Assets/FBGame/Res/Shadow.prefab")) as GameObject;
            shadow.transform.SetParent(currentModel.transform.FindChild("Bip01"));
            currentModel.GetComponent<Animator>().enabled = false;
            currentModel.transform.SetParent(this.gameObject.transform, false);

            GetComponent<Animator>().runtimeAnimatorController = LoadCinematicController(currentModel.name.Substring(0, 2));
            GetComponent<Animator>().applyRootMotion = true;
            GetComponent<Animator>().cullingMode = currentModel.GetComponent<Animator>().cullingMode;
            GetComponent<Animator>().avatar = currentModel.GetComponent<Animator>().avatar;

            currentModel.name = currentModel.name.Replace("(Clone)", string.Empty);

            if (isBallAnimation)
            {
                Transform ballPos = currentModel.transform.FindChild("Ball_Point");

                ball.transform.SetParent(ballPos, false);
            }

            // Both flags are set, which takes this slot out of the unassigned pool that
            // FeedFBLobby2Data searches.
            isAssigned = true;
            isCreated = true;

            return currentModel;
        }

        /// <summary>
        /// DestroyImmediate takes effect at once rather than at the end of the frame, and it also
        /// removes every child of the model, such as a shadow or a ball still parented under it.
        /// </summary>
        public void DestroyModelMesh()
        {
            DestroyImmediate(currentModel);
            currentModel = null;
        }

        /// <summary>
        /// For "MD" it returns the shared cinematic controller unchanged. For any other shape, such
        /// as "KC", it builds a new AnimatorOverrideController named "KC_controller_cinematic" on
        /// top of the MD controller. Each clip is replaced by the same-named clip from
        /// "CharacterAnimations/KC/Data/Defaults" when that asset loads; clips that fail to load
        /// keep the MD version. A fresh override is created on every call.
        /// </summary>
        static RuntimeAnimatorController LoadCinematicController(string bodyShape)
        {
            RuntimeAnimatorController animatorController = AssetBundleLoader.LoadAsset<RuntimeAnimatorController>("Assets/FBGame/Res/CharacterAnimations/MD/MD_controller_cinematic.controller");
            if (bodyShape == "MD")
                return animatorController;

            AnimatorOverrideController instanceAnimatorKC = new AnimatorOverrideController();
            instanceAnimatorKC.name = bodyShape + "_controller_cinematic";
            instanceAnimatorKC.runtimeAnimatorController = animatorController;
            var list = animatorController.animationClips;

            foreach (var clip in list)
            {
                var path = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/Data/Defaults", bodyShape);
                var assetName = string.Format("{0}/{1}.anim.asset", path, clip.name);
                var newClip = AssetBundleLoader.LoadAsset<AnimationClip>(path, assetName);
                if (newClip)
                {
                    instanceAnimatorKC[clip.name] = newClip;
                }
            }

            return instanceAnimatorKC;
        }

        static AnimationClip GetClip(string bodyShape, string clipName)
        {
            var assetName = string.Format("Assets/FBGame/Res/CharacterAnimations/{0}/{0}@{1}.FBX", bodyShape, clipName);
            var newClip = AssetBundleLoader.LoadAsset<AnimationClip>(assetName);
            return newClip;
        }
    }
}
