/*
 * Variant of the cinematic slot for cheerleaders. It takes the animator controller straight from
 * the model rather than choosing one by body shape, and it never handles a ball or a shadow.
 * CreateModel receives a full asset path instead of a model name, and modelName is always taken
 * from the stripped instance name. The Animator wiring matches the base class: the model's
 * Animator is disabled and its controller, avatar and culling mode are copied onto this object's
 * Animator.
 */
using UnityEngine;
using System;

namespace FB
{
    [RequireComponent(typeof(Animator))]
    public class CinematicCheerLeader : CinematicCharacter
    {
        /// <summary>
        /// Same no-op rule as the base class: it returns false for null or an unchanged name and
        /// true after a swap.
        /// </summary>
        public override bool ReplaceModel(GameObject model)
        {
            if (model == null)
            {
                return false;
            }

            if (modelName != model.name)
            {

                DestroyModelMesh();

                currentModel = GameObject.Instantiate(model) as GameObject;
                currentModel.GetComponent<Animator>().enabled = false;
                currentModel.transform.SetParent(this.gameObject.transform, false);

                GetComponent<Animator>().runtimeAnimatorController = currentModel.GetComponent<Animator>().runtimeAnimatorController;
                GetComponent<Animator>().applyRootMotion = true;
                GetComponent<Animator>().cullingMode = currentModel.GetComponent<Animator>().cullingMode;
                GetComponent<Animator>().avatar = currentModel.GetComponent<Animator>().avatar;

                modelName = model.name;
                currentModel.name = currentModel.name.Replace("(Clone)", string.Empty);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the base version, this leaves model.cinematicCharacter untouched, so the pool
        /// entry keeps pointing at the slot passed when it was built. The adopted object's Animator
        /// is disabled here because a pooled object can arrive with it still enabled.
        /// </summary>
        public override void ReplaceModel(CinematicController.Model model)
        {
            currentModel = model.modelObject;
            currentModel.transform.SetParent(this.gameObject.transform, false);
            currentModel.transform.Reset();
            currentModel.GetComponent<Animator>().enabled = false;

            GetComponent<Animator>().runtimeAnimatorController = currentModel.GetComponent<Animator>().runtimeAnimatorController;
            GetComponent<Animator>().applyRootMotion = true;
            GetComponent<Animator>().cullingMode = currentModel.GetComponent<Animator>().cullingMode;
            GetComponent<Animator>().avatar = currentModel.GetComponent<Animator>().avatar;

            currentModel.name = currentModel.name.Replace("(Clone)", string.Empty);
            modelName = currentModel.name;

            isAssigned = true;
            isCreated = true;
        }

        /// <summary>
        /// The argument is an asset path, not a model name. modelName is set afterwards from the
        /// instance name, without "(Clone)".
        /// </summary>
        public override GameObject CreateModel(string _path)
        {
            DestroyModelMesh();

            string path = _path;
            GameObject loadModel = AssetBundleLoader.LoadAsset<GameObject>(path);
            currentModel = GameObject.Instantiate(loadModel) as GameObject;

            currentModel.GetComponent<Animator>().enabled = false;
            currentModel.transform.SetParent(this.gameObject.transform, false);

            GetComponent<Animator>().runtimeAnimatorController = currentModel.GetComponent<Animator>().runtimeAnimatorController;
            GetComponent<Animator>().applyRootMotion = true;
            GetComponent<Animator>().cullingMode = currentModel.GetComponent<Animator>().cullingMode;
            GetComponent<Animator>().avatar = currentModel.GetComponent<Animator>().avatar;

            currentModel.name = currentModel.name.Replace("(Clone)", string.Empty);

            modelName = currentModel.name;

            isAssigned = true;
            isCreated = true;

            return currentModel;
        }
    }
}
